/*
 * A design-time designer for a TabControl. Once the control is selected, its tab headers can be
 * clicked on the design surface. It refuses drag-and-drop onto the control, offers a verb that
 * adds a page, and creates three pages when a new control is placed. Pages are added through
 * TabPages.Add, and a page that has a site is titled with its site name.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System;
using System.Security.Permissions;

namespace Elvalia.Forms.Skin.Design {
  [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
  public class TabControlDesigner : ParentControlDesigner {

    protected internal TabControl TabControl {
      get {
        return (TabControl)Control;
      }
    }

    protected ISelectionService SelectionService {
      get {
        return GetService(typeof(ISelectionService)) as ISelectionService;
      }
    }

    protected bool IsSelected {
      get {
        // A missing selection service counts as not selected.
        if (SelectionService?.GetComponentSelected(Component) ?? false) return true;
        return false;
      }
    }


    protected override bool GetHitTest(Point point) {
      // Returning false lets the designer take the click, so an unselected control gets selected
      // instead of switching tabs.
      if (!IsSelected) return false;   // 鼠标是否点在组件tabPage里
      Point pointToClient = Control.PointToClient(point);
      foreach (TabPage item in TabControl.TabPages) {
        Rectangle bounds = TabControl.GetTabPageBounds(item);
        // 点在TabPage头区域了. 表示可以点中当前控件的.
        if (bounds != default(Rectangle) && bounds.Contains(pointToClient)) {
          // 返回 true 表示点中了.
          return true;
        }
      }
      return base.GetHitTest(point);
    }

    protected override void OnDragEnter(DragEventArgs de) {
      base.OnDragEnter(de);
      // Setting Effect to None after the base call rejects every drop onto the control in the
      // designer.
      de.Effect = DragDropEffects.None;
    }

    /// <summary>
    /// 增加一个菜单命令.添加Page
    /// </summary>
    public override DesignerVerbCollection Verbs {
      get {
        // Built on first access and reused afterwards.
        if (m_Verbs == null) {
          m_Verbs = new DesignerVerbCollection();  
          m_Verbs.Add(new DesignerVerb("添加", new EventHandler(AddPage)));
        }
        return this.m_Verbs;
      }
    }
    private DesignerVerbCollection m_Verbs { get; set; }

    /// <summary>
    /// 初始化的时候，建立3个TabPage.
    /// </summary>
    /// <param name="defaultValues"></param>
    public override void InitializeNewComponent(IDictionary defaultValues) {
      base.InitializeNewComponent(defaultValues);
      //  建立页
      for (int i = 0; i < 3; i++) {
        AddPage(Control, EventArgs.Empty);
      }
      // 默认选中第一页.
      TabControl.SelectedTab = TabControl.TabPages[0];
    }

    protected void AddPage(object sender, EventArgs e) {
      TabPage newPage = TabControl.TabPages.Add();
      // A page created without a site keeps its default text.
      if (newPage.Site != null) newPage.Text = newPage.Site.Name;
    }

  }
}
