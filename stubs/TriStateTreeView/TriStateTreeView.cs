// Stand-in for SIL.FieldWorks.Common.Controls.TriStateTreeView, a third-party control that no registry serves.
// A TreeView whose node check state lives in the node's ImageIndex/SelectedImageIndex, with the values that
// PTReportGenerator's SettingsSaver stores: -1 (unchecked), 0 (grey, partly checked) and 2 (checked).
// A click on a node's box, or the space key, toggles the node, gives its children the same state, updates its
// parents and raises AfterCheck. The three box pictures are drawn at run time.
using System.Drawing;
using System.Windows.Forms;

namespace SIL.FieldWorks.Common.Controls
{
    public class TriStateTreeView : TreeView
    {
        public enum CheckState { GreyChecked = 0, Unchecked = 1, Checked = 2 }

        public TriStateTreeView()
        {
            ImageList = new ImageList();
            ImageList.ImageSize = new Size(16, 16);
            foreach (CheckState state in new[] { CheckState.GreyChecked, CheckState.Unchecked, CheckState.Checked })
            {
                ImageList.Images.Add(DrawBox(state));
            }
            ImageIndex = (int)CheckState.Unchecked;
            SelectedImageIndex = (int)CheckState.Unchecked;
        }

        public CheckState GetChecked(TreeNode node)
        {
            return node.ImageIndex < 0 ? CheckState.Unchecked : (CheckState)node.ImageIndex;
        }

        private void SetChecked(TreeNode node, CheckState state)
        {
            SetState(node, state);
            foreach (TreeNode child in node.Nodes)
            {
                SetChecked(child, state);
            }
        }

        private static void SetState(TreeNode node, CheckState state)
        {
            int index = state == CheckState.Unchecked ? -1 : (int)state;
            node.ImageIndex = index;
            node.SelectedImageIndex = index;
        }

        private void Toggle(TreeNode node, TreeViewAction action)
        {
            SetChecked(node, GetChecked(node) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
            {
                bool allChecked = true, allUnchecked = true;
                foreach (TreeNode child in parent.Nodes)
                {
                    allChecked &= GetChecked(child) == CheckState.Checked;
                    allUnchecked &= GetChecked(child) == CheckState.Unchecked;
                }
                SetState(parent, allChecked ? CheckState.Checked : allUnchecked ? CheckState.Unchecked : CheckState.GreyChecked);
            }
            OnAfterCheck(new TreeViewEventArgs(node, action));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (node != null && e.X < node.Bounds.Left && e.X >= node.Bounds.Left - ImageList.ImageSize.Width - 4)
            {
                Toggle(node, TreeViewAction.ByMouse);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                Toggle(SelectedNode, TreeViewAction.ByKeyboard);
            }
        }

        private static Bitmap DrawBox(CheckState state)
        {
            Bitmap box = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(box))
            {
                g.Clear(Color.Transparent);
                g.FillRectangle(state == CheckState.GreyChecked ? Brushes.LightGray : Brushes.White, 2, 2, 12, 12);
                g.DrawRectangle(Pens.Black, 2, 2, 12, 12);
                if (state != CheckState.Unchecked)
                {
                    Pen tick = new Pen(state == CheckState.Checked ? Color.Black : Color.Gray, 2);
                    g.DrawLines(tick, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 4) });
                    tick.Dispose();
                }
            }
            return box;
        }
    }
}
