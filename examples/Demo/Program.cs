using System;
using System.Drawing;
using System.Windows.Forms;
using Elvalia.Forms.Skin;

namespace Demo
{
    /// <summary>
    /// One of each control of Elvalia.Forms.Skin on a form; the events it subscribes to are written
    /// to the console.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(CreateForm());
        }

        static Form CreateForm()
        {
            var form = new Form { Text = "Elvalia.Forms.Skin", ClientSize = new Size(820, 560) };

            var button = new SkinButton { Text = "OK", Location = new Point(10, 10) };
            button.Click += (s, e) => Console.WriteLine("SkinButton Click");

            var group = new ButtonGroup { Location = new Point(100, 10), AutoSize = true };
            group.Buttons.Add(new ButtonGroupItem { Text = "Left" });
            group.Buttons.Add(new ButtonGroupItem { Text = "Right" });
            group.ItemClicked += (s, e) => Console.WriteLine("ItemClicked " + e.Item.Text);

            var toggle = new Switch { Location = new Point(260, 10) };
            toggle.Click += (s, e) => Console.WriteLine("Switch Click, Checked " + toggle.Checked);

            var radio = new Radio { Location = new Point(320, 14), Size = new Size(16, 16) };
            radio.Click += (s, e) => Console.WriteLine("Radio Click");

            var card = new CardPanel { Text = "Card", Location = new Point(10, 50), Size = new Size(250, 120) };
            card.Buttons.Add(new CardPanelItem { Text = "More" });

            var list = new Elvalia.Forms.Skin.ListBox { Location = new Point(270, 50), Size = new Size(150, 120), ItemHeight = 18 };
            for (int i = 1; i <= 20; i++)
                list.Items.Add("Item " + i);
            list.SelectedIndexChanged += (s, e) => Console.WriteLine("SelectedIndexChanged " + list.SelectedIndex);
            list.ItemClick += (s, e) => Console.WriteLine("ItemClick " + e.Item);

            var tiles = new LayoutView { Location = new Point(430, 50), Size = new Size(170, 120), ColumnSpacing = 4, RowSpacing = 4 };
            for (int i = 1; i <= 9; i++)
                tiles.Items.Add("T" + i);
            tiles.ItemClick += (s, e) => Console.WriteLine("ItemClick " + e.Item);

            var tree = new Elvalia.Forms.Skin.TreeView { CheckBoxes = true, Location = new Point(10, 180), Size = new Size(250, 200) };
            var root = tree.Nodes.Add("Root");
            var child = root.Nodes.Add("Child");
            child.Nodes.Add("Grandchild");
            root.Nodes.Add("Second child");
            tree.ExpandAll();
            tree.AfterCheck += (s, e) => Console.WriteLine("AfterCheck " + e.Node.Text + " " + e.Node.Checked);
            tree.AfterSelect += (s, e) => Console.WriteLine("AfterSelect " + e.Node.FullPath);

            var steps = new Steps { Orientation = Orientation.Vertical, Active = 1, Location = new Point(270, 180), Size = new Size(330, 260) };
            steps.Items.Add(new StepsItem { Title = "Order", Description = "The order is placed." });
            steps.Items.Add(new StepsItem { Title = "Payment", Description = "The payment is checked." });
            steps.Items.Add(new StepsItem { Title = "Delivery", Description = "The parcel is sent." });

            var tabs = new Elvalia.Forms.Skin.TabControl { Location = new Point(610, 10), Size = new Size(200, 160) };
            tabs.BeginInit();
            tabs.TabPages.Add("First").Controls.Add(new Label { Text = "First page", Location = new Point(10, 10) });
            tabs.TabPages.Add("Second").Controls.Add(new Label { Text = "Second page", Location = new Point(10, 10) });
            tabs.EndInit();
            tabs.SelectedTabChanged += (s, e) => Console.WriteLine("SelectedTabChanged " + e.Page.Text);

            var panel = new DirectUIPanel { Location = new Point(610, 180), Size = new Size(200, 100) };

            var dropDownList = new Elvalia.Forms.Skin.ListBox { Height = 80, ItemHeight = 18 };
            dropDownList.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            var dropDown = new DropDownControlHost(dropDownList);
            var dropButton = new SkinButton { Text = "Drop down", Location = new Point(10, 400), Size = new Size(120, 28) };
            dropButton.Click += (s, e) => dropDown.ShowDropDown(dropButton);
            dropDownList.ItemClick += (s, e) => { Console.WriteLine("ItemClick " + e.Item); dropDown.CloseDropDown(); };

            form.Controls.AddRange(new Control[] { button, group, toggle, radio, card, list, tiles, tree, steps, tabs, panel, dropButton });
            return form;
        }
    }
}
