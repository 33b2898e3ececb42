/*
 * Customizes the collection editor dialog so its property grid shows help text and has a context
 * menu whose one item resets the selected property.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms.Design;

namespace Elvalia.Forms.Skin.Design {
  public class CollectionEditor : System.ComponentModel.Design.CollectionEditor {

    public CollectionEditor(Type type) : base(type) { }

    /// <summary>
    /// Holds the grid of the most recently created dialog, which the reset handler acts on.
    /// </summary>
    private System.Windows.Forms.PropertyGrid grid;

    protected override CollectionForm CreateCollectionForm() {
      var dialog = base.CreateCollectionForm();
      // The grid is read by reflection from a non-public field; if that field is missing, the
      // dialog is returned without these changes.
      var gridField = dialog.GetType().GetField("propertyBrowser", BindingFlags.NonPublic | BindingFlags.Instance);
      if (gridField != null) {
        this.grid = gridField.GetValue(dialog) as System.Windows.Forms.PropertyGrid;
        this.grid.HelpVisible = true;
        System.Windows.Forms.ContextMenuStrip cms = new System.Windows.Forms.ContextMenuStrip();
        cms.Items.Add("重置");
        cms.Items[0].Click += ResetItem_Click;
        this.grid.ContextMenuStrip = cms;
      }
      return dialog;
    }

    private void ResetItem_Click(object sender, EventArgs e) {
      grid.ResetSelectedProperty();
    }

  }
}
