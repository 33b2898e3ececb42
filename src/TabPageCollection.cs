/*
 * Keeps the ordered list of tab pages for one owning tab control, and keeps that control's child
 * controls in step with the list, along with its design container when there is one. Adding a page
 * docks it to fill the owner, gives it the owner's image list, registers it and repaints. Removing
 * or clearing undoes that registration. Lookups go through the list, and the non-generic IList
 * members act on the list alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Elvalia.Forms.Skin
{
    [Editor("Elvalia.Forms.Skin.Design.CollectionEditor", typeof(System.Drawing.Design.UITypeEditor))]
    public class TabPageCollection : IList, ICollection, IEnumerable, ICollection<TabPage>, IEnumerable<TabPage>
    {
        private readonly TabControl owner;

        internal TabPageCollection(TabControl owner)
        {
            this.owner = owner;

            _collection = new List<TabPage>();
        }

        private readonly List<TabPage> _collection;

        /// <summary>
        /// The default text counts from one past the current size: with two pages, the new page is
        /// titled tabPage3.
        /// </summary>
        public TabPage Add()
        {
            return Add($"tabPage{Count + 1}");
        }

        public TabPage Add(string text)
        {
            var tabPage = new TabPage();
            // An empty text leaves the page's own default text in place.
            if (text != string.Empty)
            {
                tabPage.Text = text;
            }
            Add(tabPage);
            
            return tabPage;
        }

        public void Add(TabPage tabPage)
        {
            // A page already in the list is ignored, and a null page throws at the first property
            // set.
            if(!Contains(tabPage))
            {
                tabPage.Dock = DockStyle.Fill;
                tabPage.ImageList = owner.ImageList;
                tabPage.parent = owner;

                // The page is parented to the owner before the selected page is brought to the
                // front, which keeps the selected page, not the new one, on top of the filled
                // area.
                owner.Controls.Add(tabPage);

                /////////////////////////////////
                if (owner.Container != null)
                    owner.Container.Add(tabPage);

                ////////////////////////////////
                if (owner.SelectedTab != null)    //wen first-add tabpage,SelectedTab is null
                    owner.SelectedTab.BringToFront();

                //add tabpage to collection
                _collection.Add(tabPage);

                // Repaints the owner once the list holds the page.
                owner.Invalidate();
            }
        }

        #region IList<TabPage> 成员
        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
        /// </summary>
        public virtual TabPage this[int index] => _collection[index];

        /// <summary>
        /// First throws InvalidOperationException when no page has that Name, so check with
        /// ContainsKey first.
        /// </summary>
        public virtual TabPage this[string key] => _collection.First(x => x.Name == key);

        public int Count => _collection.Count;

        #endregion

        #region IList 成员

        bool IList.IsReadOnly => ((IList)_collection).IsReadOnly;

        bool IList.IsFixedSize => ((IList)_collection).IsFixedSize;

        #region ICollection 成员

        object ICollection.SyncRoot => ((ICollection)_collection).SyncRoot;

        bool ICollection.IsSynchronized => ((ICollection)_collection).IsSynchronized;
        bool ICollection<TabPage>.IsReadOnly => ((ICollection<TabPage>)_collection).IsReadOnly;

        #endregion

        
        public bool Contains(TabPage page)
        {
            return _collection.Contains(page);
        }

        public virtual bool ContainsKey(string key)
        {
            return _collection.Exists(page => page.Name == key);
        }

        /// <summary>
        /// Returns false and changes nothing when the page isn't in the list.
        /// </summary>
        public bool Remove(TabPage page)
        {
            bool result = false;
            if (Contains(page))
            {
                page.parent = null;
                // Taken out of the list first, so the owner's ControlRemoved handler finds it gone.
                result =_collection.Remove(page);
                owner.Controls.Remove(page);
                /////////////////////////////////
                if (owner.Container != null) owner.Container.Remove(page);
                /////////////////////////////////
            }
            return result;
        }


        /// <summary>
        /// Pages leave the design container before the owner's Controls are emptied and the list is
        /// cleared; Controls.Clear drops every child control of the owner at once.
        /// </summary>
        public void Clear()
        {
            // 首先在管理该控件的容器中删除
            if(owner.Container != null)
            {
                foreach (var tp in _collection)
                    owner.Container.Remove(tp);
            }
            owner.Controls.Clear();
            _collection.Clear();
        }
        #endregion




        /// <summary>
        /// These non-generic members go straight to the list: they set no Dock, image list or
        /// parent, and they leave the owner's controls and container alone.
        /// </summary>
        object IList.this[int index] { get => ((IList)_collection)[index]; set => ((IList)_collection)[index] = value; }
        int IList.Add(object value) => ((IList)_collection).Add(value);
        bool IList.Contains(object value) => ((IList)_collection).Contains(value);
        int IList.IndexOf(object value) => ((IList)_collection).IndexOf(value);
        void IList.Insert(int index, object value) => ((IList)_collection).Insert(index, value);
        void IList.Remove(object value) => ((IList)_collection).Remove(value);
        void IList.RemoveAt(int index) => ((IList)_collection).RemoveAt(index);
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_collection).CopyTo(array, index);
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void ICollection<TabPage>.CopyTo(TabPage[] array, int arrayIndex) => ((ICollection<TabPage>)_collection).CopyTo(array, arrayIndex);
        public IEnumerator<TabPage> GetEnumerator() => ((IEnumerable<TabPage>)_collection).GetEnumerator();
    }
}
