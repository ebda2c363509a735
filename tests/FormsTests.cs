/*
 * Drives two Windows Forms windows in-process: the picture viewer's folder tree, file list and
 * picture box, and the file search form with its mask dialog, path list and search thread.
 * Controls and private fields are reached by name through Gui.Get, and handlers are called through
 * Gui.Call. Gui.Pump lets queued events run before results are read. Gui.Modal presses a button
 * and gives each window it opens to the next handler in turn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // Jobs 17 and 22: the picture viewer and the file search, through their own forms.
    public class FormsTests
    {
        static TreeNode Open(TreeNodeCollection nodes, string text)
        {
            // SingleOrDefault throws if two children share the text. When none match, the
            // assertion message lists the children that are there.
            TreeNode node = nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == text);
            Assert.True(node != null, text + " not in " + string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text)));
            // The node is expanded before it is returned, because the caller looks next for a
            // child under it.
            node.Expand();
            return node;
        }

        [Fact]
        public void PictureViewBrowsesFoldersAndShowsPictures()
        {
            string folder = Gui.Folder();
            Directory.CreateDirectory(Path.Combine(folder, "sub", "inner"));
            // A small and a large picture with differently cased extensions, plus a text file that
            // must not be listed.
            using (var small = new Bitmap(20, 10)) small.Save(Path.Combine(folder, "small.png"), ImageFormat.Png);
            using (var big = new Bitmap(700, 900)) big.Save(Path.Combine(folder, "big.JPG"), ImageFormat.Jpeg);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "text");
            using (var view = new hw_59.PictureView())
            {
                view.Show();
                var tree = Gui.Get<TreeView>(view, "tree");
                var list = Gui.Get<ListView>(view, "list");
                var picture = Gui.Get<PictureBox>(view, "picture");
                TreeNode node = Open(tree.Nodes, "/");
                // The split on '/' starts with an empty piece for the leading slash, so Skip(1)
                // leaves the folder names, which are walked from the root node down.
                foreach (string part in folder.Split('/').Skip(1)) node = Open(node.Nodes, part);
                TreeNode sub = node.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("sub", sub.Text);
                // sub already shows its child, inner, before sub itself is opened.
                Assert.Single(sub.Nodes);
                Assert.Equal("inner", Open(node.Nodes, "sub").Nodes[0].Text);
                // Opened again, a folder lists each subfolder once.
                node.Collapse();
                // Collapsing and expanding again must not add sub's children a second time.
                node.Expand();
                Assert.Single(sub.Nodes);

                tree.SelectedNode = node;
                Gui.Pump();
                string[] Rows() => list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
                string Size(string name) => new FileInfo(Path.Combine(folder, name)).Length.ToString();
                // Each row is the name and the size in bytes; they are sorted here because no
                // column order has been chosen yet.
                Assert.Equal(new[] { "big.JPG " + Size("big.JPG"), "small.png " + Size("small.png") }, Rows().OrderBy(r => r));
                // Column 0 sorts by name, giving big.JPG before small.png; column 1 sorts by size,
                // putting the small file first.
                Gui.Call(view, "FileList_ColumnClick", list, new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "big.JPG", "small.png" }, Rows().Select(r => r.Split(' ')[0]));
                Gui.Call(view, "FileList_ColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "small.png", "big.JPG" }, Rows().Select(r => r.Split(' ')[0]));

                list.Items[0].Selected = true;
                Gui.Pump();
                // The small picture is centred at its own size, and the large one is zoomed.
                Assert.Equal(new Size(20, 10), picture.Image.Size);
                Assert.Equal(PictureBoxSizeMode.CenterImage, picture.SizeMode);
                list.Items[0].Selected = false;
                list.Items[1].Selected = true;
                Gui.Pump();
                Assert.Equal(new Size(700, 900), picture.Image.Size);
                Assert.Equal(PictureBoxSizeMode.Zoom, picture.SizeMode);
            }
        }

        [Fact]
        public void SearchFilesByMasksInFolders()
        {
            string folder = Gui.Folder();
            // As a regular expression, e(1).dat would match e1.dat, so e1.dat shows whether the
            // mask is read literally.
            foreach (string name in new[] { "a.txt", "B.TXT", "c.log", "e(1).dat", "e1.dat" }) File.WriteAllText(Path.Combine(folder, name), "");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "d.txt"), "");
            using (var search = new hw_61.SearchFilesMask())
            {
                search.Show();
                var shown = new List<string>();
                // Each handler fills the mask box and presses Ok. For "abc", which lacks the
                // name.extension form, Cancel then closes the dialog after its error box.
                Action<Form> Type(string mask) => dialog =>
                {
                    Gui.Get<TextBox>(dialog, "textBox_mask").Text = mask;
                    Gui.Get<Button>(dialog, "button_ok").PerformClick();
                    if (mask == "abc") Gui.Get<Button>(dialog, "button_cancel").PerformClick();
                };
                var addMask = Gui.Get<Button>(search, "add_mask");
                Gui.Modal(addMask.PerformClick, Type("*.txt"));
                // The third handler answers the error box with OK and records its text in shown.
                Gui.Modal(addMask.PerformClick, Type("abc"), Gui.Answer(DialogResult.OK, shown));
                Gui.Modal(addMask.PerformClick, Type("*.log"));
                Gui.Modal(addMask.PerformClick, Type("e(1).dat"));
                Assert.Equal(new[] { "Правильно введите маску файла - имя.расширение." }, shown);
                // The refused mask is not kept, and the three good ones stay in the order they
                // were entered.
                Assert.Equal(new object[] { "*.txt", "*.log", "e(1).dat" }, search.MaskFiles.Items.Cast<object>());

                // A folder that can't be read, listed first, doesn't stop the search of the others.
                var paths = Gui.Get<ListBox>(search, "paths");
                string missing = Path.Combine(folder, "missing");
                paths.Items.Add(missing);
                paths.Items.Add(folder);
                paths.Items.Add(Path.Combine(folder, "gone"));
                // Removes *.log and the third path, leaving the missing folder first in the list.
                search.MaskFiles.SelectedIndex = 1;
                Gui.Get<Button>(search, "delete_mask").PerformClick();
                paths.SelectedIndex = 2;
                Gui.Get<Button>(search, "delete_path").PerformClick();
                Assert.Equal(new object[] { "*.txt", "e(1).dat" }, search.MaskFiles.Items.Cast<object>());
                Assert.Equal(new object[] { missing, folder }, paths.Items.Cast<object>());

                Gui.Get<Button>(search, "button_search").PerformClick();
                // The search runs on the form's Threads thread; messages are pumped until it has
                // finished.
                Gui.Pump(() => !Gui.Get<Thread>(search, "Threads").IsAlive);
                // The masks ignore case (B.TXT is found) and do not reach subfolders (sub/d.txt is
                // absent), and e1.dat is not matched by e(1).dat.
                Assert.Equal(new[] { Path.Combine(folder, "a.txt"), Path.Combine(folder, "B.TXT"), Path.Combine(folder, "e(1).dat") },
                    Gui.Get<ListBox>(search, "result").Items.Cast<string>().OrderBy(p => p));
            }
        }
    }
}
