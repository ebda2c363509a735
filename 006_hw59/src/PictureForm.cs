/*
 * Browses disk folders in a tree, lists the image files of the chosen folder, and previews the
 * selected picture. Drives and their first level of folders load at startup, and deeper levels are
 * read one step ahead as nodes expand. Expanding or selecting a folder refills the file list,
 * clears the preview and stores the folder path in FullPath. Selecting a list item appends its
 * name to that path to load the picture. A column-header click sorts the list with
 * ListViewItemComparer.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections;


namespace hw_59
{
    public partial class PictureView : Form
    {
        private PictureBox Picture;
        private TreeView Catalogs;
        private ListView FileList;
        private ImageList imglist;
        /// <summary>
        /// Folder of the current file list, ending in a separator; FillByFiles sets it and
        /// FileList_SelectedIndexChanged reads it, so it always matches the last folder listed.
        /// </summary>
        private String FullPath;
        private ListViewItem ListItem;

        public PictureView()
        {            
            InitializeComponent();
            Picture = picture; Catalogs = tree;
            Catalogs.BeforeExpand += new TreeViewCancelEventHandler(Catalogs_BeforeExpand);
            Catalogs.AfterSelect += new TreeViewEventHandler(Catalogs_AfterSelect);
            FileList = list;
            ColumnHeader[] ch = new ColumnHeader[2];
            // The two columns split the list width: with the designer width of 212 they get 136
            // and 72 pixels.
            ch[0] = new ColumnHeader(); ch[0].Text = "Имя файла"; ch[0].Width = FileList.Width / 2 + 30;
            ch[1] = new ColumnHeader(); ch[1].Text = "Размер"; ch[1].Width = FileList.Width / 2 - 34;
            FileList.Columns.AddRange(ch);
            FileList.ColumnClick += new ColumnClickEventHandler(FileList_ColumnClick);
            FileList.SelectedIndexChanged += new EventHandler(FileList_SelectedIndexChanged);
            FullPath = ""; PrepareTree(); FillByDrives();            
        }        

        static void Main()
        {            
            Application.Run(new PictureView());                                     
        }

        /// <summary>
        /// Icon indices follow the order of Add: 0 closed folder, 1 open folder, 2 drive, 3 image
        /// file. The tree and the list share the one ImageList, so the numbers passed to TreeNode
        /// and Items.Add refer to these positions.
        /// </summary>
        private void PrepareTree()
        {
            try
            {
                imglist = new ImageList();                
                imglist.Images.Add(new Icon(this.GetType(), "CLSDFOLD.ICO"));
                imglist.Images.Add(new Icon(this.GetType(), "OPENFOLD.ICO"));
                imglist.Images.Add(new Icon(this.GetType(), "DRIVE.ICO"));
                imglist.Images.Add(new Icon(this.GetType(), "JPG.ICO"));                
                Catalogs.ImageList = imglist; FileList.SmallImageList = imglist;
            }
            catch (Exception exc) 
            {
                MessageBox.Show(exc.Message, "Ошибка при работе со списком изображений",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
        }

        /// <summary>
        /// Each drive root is filled with its subfolders at once so it shows an expand sign; a
        /// drive that cannot be read stays without children because FillByDirectories ignores the
        /// error.
        /// </summary>
        private void FillByDrives()
        {
            String[] LogicDiskArray = Directory.GetLogicalDrives();
            foreach (String s in LogicDiskArray)
            {
                TreeNode tn = new TreeNode(s, 2, 2);
                    tn.Tag = "Driv"; Catalogs.Nodes.Add(tn);
                FillByDirectories(tn);
            }
        }

        /// <summary>
        /// Adds only one level of child nodes with closed/open folder icons; their own children
        /// come later from Catalogs_BeforeExpand.
        /// </summary>
        private void FillByDirectories(TreeNode node)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(NodePath(node));
                DirectoryInfo[] SubDirArray = di.GetDirectories();
                foreach (DirectoryInfo SubDir in SubDirArray)
                {
                    TreeNode tn = new TreeNode(SubDir.Name, 0, 1);
                    tn.Tag = "Dir";
                    node.Nodes.Add(tn);
                }
            }
            catch { }
        }

        // The folder of a node: the node texts joined with Path.Combine, which adds a separator
        // only where one is missing, e.g. "/" and "etc" give "/etc", "C:\" and "Windows" "C:\Windows".
        static String NodePath(TreeNode node)
        {
            return node.Parent == null ? node.Text : Path.Combine(NodePath(node.Parent), node.Text);
        }

        void FillByFiles(TreeNode node)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(NodePath(node));
                FullPath = NodePath(node);
                // Drive roots already end in a separator, e.g. "C:\" or "/", while folder paths do
                // not, so one is added only when missing before file names are appended.
                if (FullPath[FullPath.Length - 1] != Path.DirectorySeparatorChar) FullPath += Path.DirectorySeparatorChar;
                FileInfo[] FilesArray = di.GetFiles();
                foreach (FileInfo fs in FilesArray)
                {
                    String FName = fs.Name, Ext;
                    // The extension loses its dot and its case, so "Photo.JPG" gives "jpg" and
                    // matches, while a name with no extension gives "" and is skipped.
                    Ext = Path.GetExtension(FName).TrimStart('.');
                    Ext = Ext.ToLower();
                    if (Ext == "jpg" || Ext == "jpeg" || Ext == "png" ||
                        Ext == "gif" || Ext == "ico" || Ext == "tiff" || Ext == "bmp")
                    {
                        ListItem = FileList.Items.Add(fs.Name, 3);                        
                        // The size cell holds the byte count as plain digits so the comparer can
                        // sort it as a number.
                        ListItem.SubItems.Add(Convert.ToString(fs.Length));
                    }
                }
            }
            catch { }
        }

        private void Catalogs_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            Catalogs.BeginUpdate();
            try
            {
                // Loading runs one level ahead: when a node expands, each child folder gets its
                // own subfolders so it shows an expand sign before it is opened. A child that has
                // them from an earlier expand keeps them.
                foreach (TreeNode node in e.Node.Nodes)
                    if (node.Tag == "Dir" && node.Nodes.Count == 0) FillByDirectories(node);
                FileList.BeginUpdate(); FileList.Items.Clear();
                FillByFiles(e.Node);
                FileList.EndUpdate();
                Picture.Image = null;
            }
            catch { }
            Catalogs.EndUpdate();
        }

        /// <summary>
        /// Selecting a node refills the list the same way expanding does, so a folder's files can
        /// be shown without opening it.
        /// </summary>
        private void Catalogs_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag == "Dir" || e.Node.Tag == "Driv")
            {
                FileList.BeginUpdate(); FileList.Items.Clear();
                FillByFiles(e.Node);
                FileList.EndUpdate();
                Picture.Image = null;
            }
        }

        void FileList_ColumnClick(Object obj, ColumnClickEventArgs cc)
        {            
            // The comparer is built for the clicked column index: 0 compares names, 1 compares
            // sizes. The sorter is removed after one sort, so each click sorts once in ascending
            // order.
            FileList.ListViewItemSorter = new ListViewItemComparer(cc.Column);
            FileList.Sort(); FileList.ListViewItemSorter = null;
        }
        
        void FileList_SelectedIndexChanged(Object obj, EventArgs ea)
        {
            // The event also fires when the selection is cleared; with nothing selected the
            // current preview is kept.
            if (FileList.SelectedIndices.Count > 0)
            {
                String FName = FullPath + FileList.SelectedItems[0].Text;

                try
                {
                    Bitmap bm = new Bitmap(FName);
                    // A picture smaller than the box in both dimensions is shown at natural size
                    // in the centre, e.g. 200×150 in the 335×490 box. Any larger one is scaled
                    // down by Zoom with its proportions kept.
                    if (bm.Width < Picture.Width && bm.Height < Picture.Height)
                        Picture.SizeMode = PictureBoxSizeMode.CenterImage;
                    else Picture.SizeMode = PictureBoxSizeMode.Zoom;
                    // The image is loaded a second time from the file for display; the bitmap
                    // above is used only to read its dimensions, and the image shown before is
                    // released with its file.
                    bm.Dispose();
                    if (Picture.Image != null) Picture.Image.Dispose();
                    Picture.Image = Image.FromFile(FName);
                }
                catch
                {
                    // A file that cannot be decoded as an image leaves the preview empty.
                    Picture.Image = null;
                }
            }
        }
    }

    /// <summary>
    /// Orders ListViewItems by the text of one subitem column, given by index.
    /// </summary>
    class ListViewItemComparer : IComparer
    {
        private int col;
        public ListViewItemComparer()
        {
            col = 0;
        }
        public ListViewItemComparer(int column)
        {
            col = column;
        }
        /// <summary>
        /// Both cells are tried as integers first, so sizes "512" and "1024" sort as 512 before
        /// 1024. Text would put "1024" first.
        /// </summary>
        public int Compare(object x, object y)
        {
            String str1 = ((ListViewItem)x).SubItems[col].Text;
            String str2 = ((ListViewItem)y).SubItems[col].Text;
            int int1, int2;
            try
            {
                int1 = Convert.ToInt32(str1);
                int2 = Convert.ToInt32(str2);
            }
            catch
            {
                // If either cell is not a whole number, as with file names, the two texts are
                // compared as strings.
                return String.Compare(str1, str2);
            }
            return (int1 - int2);
        }
    }
}
