/*
 * A Windows Forms file finder. The user builds a list of name masks through a small dialog and a
 * list of folders through a folder picker, then starts a search on a background thread. The search
 * tries every mask against every folder. It turns each mask into a case-insensitive regular
 * expression and checks only the files directly inside that folder, not its subfolders. Each
 * matching full path goes back to the UI thread through Invoke and the stored delegate, which
 * appends it to the result list. The dialog writes an accepted mask straight into the main form's
 * public mask list.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;

namespace hw_61
{

    /// <summary>
    /// The designer creates the lower-case control fields, and the constructor copies them into the
    /// capitalised fields. All handlers and the search work only through the capitalised ones.
    /// </summary>
    public class SearchFilesMask : Form
    {
		  private AddMaskFile AddMask_dialog;
 		  private System.Windows.Forms.Button AddMask;
		  private System.Windows.Forms.Button DelMask;
	     private System.Windows.Forms.Button AddPath;
	     private System.Windows.Forms.Button DelPath;
	     private System.Windows.Forms.Button Exit;
	     private System.Windows.Forms.Button Search;
	     /// <summary>
	     /// Public because the mask dialog adds accepted masks to this list directly.
	     /// </summary>
	     public System.Windows.Forms.ListBox MaskFiles;
	     private System.Windows.Forms.ListBox PathSearch;
		  private System.Windows.Forms.ListBox Result;
        
        public delegate void StartSearch(string str_result);

        /// <summary>
        /// Public so the search thread can pass it to Invoke, which makes StartSearchFiles run on
        /// the UI thread.
        /// </summary>
        public StartSearch SearchDelegate;
        /// <summary>
        /// Holds only the most recently started search. Each click replaces the reference, while
        /// earlier searches keep running to their end.
        /// </summary>
        private Thread Threads;

		  private System.Windows.Forms.ListBox mask_files;
		  private System.Windows.Forms.ListBox paths;
		  private System.Windows.Forms.Label label1;
		  private System.Windows.Forms.Label label2;
		  private System.Windows.Forms.Label label3;
		  private System.Windows.Forms.ListBox result;
		  private System.Windows.Forms.Button add_mask;
		  private System.Windows.Forms.Button delete_mask;
		  private System.Windows.Forms.Button add_path;
		  private System.Windows.Forms.Button delete_path;
		  private System.Windows.Forms.Button button_search;
		  private System.Windows.Forms.Button button_exit;

        private System.ComponentModel.IContainer components = null;

        public SearchFilesMask()
        {
            // Must run first, because every alias assignment below reads a control that
            // InitializeComponent creates; before it they are all null.
            InitializeComponent();

		      // Связываем программные объекты с их визуальными представлениями
            //чтобы в будущем обращаться к ним из других методов класса.
        		AddMask = add_mask;
            // Привязываем кнопке AddMask панель формы
        		AddMask.Parent = this;
            // устанавливаем обработчик события
        		AddMask.Click += new EventHandler(OnAddMask);

        		DelMask = delete_mask;
        		DelMask.Parent = this;
        		DelMask.Click += new EventHandler(OnDelMask);

        		AddPath = add_path;
        		AddPath.Parent = this;
        		AddPath.Click += new EventHandler(OnAddPath);

        		DelPath = delete_path;
        		DelPath.Parent = this;
        		DelPath.Click += new EventHandler(OnDelPath);

        		Search = button_search;
        		Search.Parent = this;
        		Search.Click += new EventHandler(OnSearch);

        		Exit = button_exit;
        		Exit.Parent = this;
        		Exit.Click += new EventHandler(OnExit);

        		MaskFiles = mask_files;
        		MaskFiles.Parent = this;

        		PathSearch = paths;
        		PathSearch.Parent = this;

        		Result = result;
        		Result.Parent = this;
                // создаем объект делегата, который через ссылку на метод
                // StartSearchFiles сможет из второго потока в первом выводить сообщение в список ListBox
                SearchDelegate = new StartSearch(StartSearchFiles);
        }

	     [STAThread]
	     static void Main() 
	     {
		      // Blocks until the main form closes or OnExit calls Application.Exit.
		      Application.Run(new SearchFilesMask());
	     }

        // создаем конструктор формы Add_Mask_File запроса на ввод маски файла
        void OnAddMask(object obj, EventArgs ea)
        {
		      // The dialog gets this form so that its OK handler can add the mask to MaskFiles.
		      AddMask_dialog = new AddMaskFile(this);
		      // Modal, so the mask list is already updated when this call returns.
		      AddMask_dialog.ShowDialog(this);
		      // A form shown with ShowDialog is not disposed when it closes, so it is released
		      // here.
		      AddMask_dialog.Dispose();
        }

        // очистка указанной пользователем маски файла
        void OnDelMask(object obj, EventArgs ea)
        {
		      //если не пусто и выделена строка в списе MaskFiles
		      if(!(MaskFiles.Items.Count <= 0 || MaskFiles.SelectedIndex <= -1))
		      {
			      // SelectedIndex is -1 when nothing is selected, and the guard above skips that
			      // case.
			      MaskFiles.Items.RemoveAt(MaskFiles.SelectedIndex);
		      }
        }

        // добавление указанного в диалоге пути для поиска в список PathSearch
        void OnAddPath(object obj, EventArgs ea)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = false;
            // создаем диалог для выбора пути
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                // No duplicate check, so a folder added twice is searched twice and its matches
                // appear twice.
                PathSearch.Items.Add(dlg.SelectedPath);
            }
        }

        // очистка указанного в списке пути для поиска
        void OnDelPath(object obj, EventArgs ea)
        {
            //если не пусто и выделена строка в списе PathSearch
            if(!(PathSearch.Items.Count <= 0 || PathSearch.SelectedIndex <= -1))
            {
                PathSearch.Items.RemoveAt(PathSearch.SelectedIndex);
            }
        }

        // запуск второго потока (функции поиска) в новом потоке
        // так как выполнение этой функции может занять достаточно большой объем времени
        // и работа операционной системы будет прервана
        void OnSearch(object obj, EventArgs ea)
        {
            Threads = new Thread(new ParameterizedThreadStart(ThreadSearch));
            // A background thread doesn't keep the program running after it is closed.
            Threads.IsBackground = true;
            // The form itself is the thread argument, which ThreadSearch casts back to
            // SearchFilesMask.
            Threads.Start(this);
        }

        // выход из программы
        void OnExit(object obj, EventArgs ea)
        {
            Application.Exit();
        }

        // вывод информации в форму
        public void StartSearchFiles(string str_result)
        {
            // Runs on the UI thread because it is reached only through Invoke from the search
            // thread.
            Result.Items.Add(str_result);
        }

        // функция поиска файлов в указанных путях с заданными масками
        private void ThreadSearch(object obj)
        {
            //ссылка на главную форму
            SearchFilesMask search_file = (SearchFilesMask) obj;

            //строка с полным именем файла
            string   file_name = "";
            //маска файла
            string   mask_file;
            //имя пути
            string   name_path;
            //пробегаем по маске файлов
            for(int k = 0; k < search_file.MaskFiles.Items.Count; k++)
            {
                // One mask is converted and matched against every folder before the next mask is
                // taken.
                mask_file = search_file.MaskFiles.Items[k].ToString();
                //пробегаем по путям поиска файлов
                for(int j = 0; j < search_file.PathSearch.Items.Count; j++)
                {
                    // Adding the same folder and mask twice, or overlapping masks, can report one
                    // file more than once.
                    name_path = search_file.PathSearch.Items[j].ToString();
                    //получаем информацию о пути
                    DirectoryInfo dir = new DirectoryInfo(name_path);
                    //подготавливаем маску
                    string pattern = Regex.Escape(mask_file);
                    // The mask was escaped first, so that only "?" and "*" keep a meaning. If it
                    // were escaped later, the dots added for them would become literal dots.
                    pattern = pattern.Replace("\\?", ".");
                    // Example: the mask "*.txt" escapes to \*\.txt, becomes .*\.txt, and then
                    // ^.*\.txt$ once anchored. It matches "Notes.TXT" because the case is ignored,
                    // but not "a.txt.bak". Each ? becomes . and matches exactly one character.
                    pattern = pattern.Replace("\\*", ".*");
                    // The anchors make the whole file name match, not just a part of it.
                    pattern = "^" + pattern + "$";
                    //создаем регулярное выражение
                    Regex search = new Regex(pattern,
                                RegexOptions.IgnoreCase);
                    //информация о файлах в указанном пути
                    FileInfo [] files = null;
                    try
                    {
                        // Lists only the top level of the folder. A folder that is missing or
                        // denied throws here, and the catch below handles any exception type.
                        files = dir.GetFiles();
                    }
                    catch
                    {
                        // A folder that can't be read is passed over; the others are still searched.
                        continue;
                    }
                    //просматриваем путь поиска
                    foreach (FileInfo fi in files)
                    {
                        // поверяем соответствует ли имя файла регулярному выражению
                        if (search.IsMatch(fi.Name))
                        {
                            // выводим имя файла
                            file_name = fi.FullName;
                            // вызываем делегат; when the form has been closed meanwhile, the
                            // search ends
                            try
                            {
                                // Invoke blocks this thread until the UI thread has added the
                                // path, so results appear in search order.
                                search_file.Invoke(search_file.SearchDelegate, new object[] {file_name});
                            }
                            catch (InvalidOperationException)
                            {
                                // Leaves all three loops at once, so no later masks or folders are
                                // searched.
                                return;
                            }
                        }
                    } // foreach
                } // for j
            } // for k
	     }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs through the mask list and its buttons (1–3), the path list and its
        /// buttons (4–6), the results (7), Search (8) and Exit (9).
        /// </summary>
        private void InitializeComponent()
        {
            this.mask_files = new System.Windows.Forms.ListBox();
            this.paths = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.result = new System.Windows.Forms.ListBox();
            this.add_mask = new System.Windows.Forms.Button();
            this.delete_mask = new System.Windows.Forms.Button();
            this.add_path = new System.Windows.Forms.Button();
            this.delete_path = new System.Windows.Forms.Button();
            this.button_search = new System.Windows.Forms.Button();
            this.button_exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mask_files
            // 
            this.mask_files.FormattingEnabled = true;
            this.mask_files.Location = new System.Drawing.Point(12, 22);
            this.mask_files.Name = "mask_files";
            this.mask_files.Size = new System.Drawing.Size(175, 147);
            this.mask_files.TabIndex = 1;
            // 
            // paths
            // 
            this.paths.FormattingEnabled = true;
            this.paths.Location = new System.Drawing.Point(203, 22);
            this.paths.Name = "paths";
            this.paths.Size = new System.Drawing.Size(354, 147);
            this.paths.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Маска файлов:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Пути для поиска:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 218);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Результат поиска:";
            // 
            // result
            // 
            this.result.FormattingEnabled = true;
            this.result.Location = new System.Drawing.Point(11, 237);
            this.result.Name = "result";
            this.result.Size = new System.Drawing.Size(545, 186);
            this.result.TabIndex = 7;
            // 
            // add_mask
            // 
            this.add_mask.Location = new System.Drawing.Point(13, 180);
            this.add_mask.Name = "add_mask";
            this.add_mask.Size = new System.Drawing.Size(68, 23);
            this.add_mask.TabIndex = 2;
            this.add_mask.Text = "Добавить";
            this.add_mask.UseVisualStyleBackColor = true;
            // 
            // delete_mask
            // 
            this.delete_mask.Location = new System.Drawing.Point(123, 180);
            this.delete_mask.Name = "delete_mask";
            this.delete_mask.Size = new System.Drawing.Size(63, 23);
            this.delete_mask.TabIndex = 3;
            this.delete_mask.Text = "Удалить";
            this.delete_mask.UseVisualStyleBackColor = true;
            // 
            // add_path
            // 
            this.add_path.Location = new System.Drawing.Point(291, 180);
            this.add_path.Name = "add_path";
            this.add_path.Size = new System.Drawing.Size(67, 23);
            this.add_path.TabIndex = 5;
            this.add_path.Text = "Добавить";
            this.add_path.UseVisualStyleBackColor = true;
            // 
            // delete_path
            // 
            this.delete_path.Location = new System.Drawing.Point(400, 180);
            this.delete_path.Name = "delete_path";
            this.delete_path.Size = new System.Drawing.Size(63, 23);
            this.delete_path.TabIndex = 6;
            this.delete_path.Text = "Удалить";
            this.delete_path.UseVisualStyleBackColor = true;
            // 
            // button_search
            // 
            this.button_search.Location = new System.Drawing.Point(385, 433);
            this.button_search.Name = "button_search";
            this.button_search.Size = new System.Drawing.Size(63, 23);
            this.button_search.TabIndex = 8;
            this.button_search.Text = "Поиск";
            this.button_search.UseVisualStyleBackColor = true;
            // 
            // button_exit
            // 
            this.button_exit.Location = new System.Drawing.Point(494, 434);
            this.button_exit.Name = "button_exit";
            this.button_exit.Size = new System.Drawing.Size(63, 23);
            this.button_exit.TabIndex = 9;
            this.button_exit.Text = "Выход";
            this.button_exit.UseVisualStyleBackColor = true;
            // 
            // SearchFilesMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 467);
            this.Controls.Add(this.delete_path);
            this.Controls.Add(this.add_path);
            this.Controls.Add(this.delete_mask);
            this.Controls.Add(this.button_exit);
            this.Controls.Add(this.button_search);
            this.Controls.Add(this.add_mask);
            this.Controls.Add(this.result);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.paths);
            this.Controls.Add(this.mask_files);
            this.Name = "SearchFilesMask";
            this.Text = "Поиск файлов";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    //диалоговое окно с приглашением ввести маску файла
    public class AddMaskFile : Form
    {
		  /// <summary>
		  /// Set only by the one-argument constructor, and used by OnOk to reach the main form's
		  /// mask list.
		  /// </summary>
		  private SearchFilesMask SFMask;
		  private TextBox Mask;
        private Button     Ok;
        private Button     Cancel;
		  private System.Windows.Forms.Label label1;
		  private System.Windows.Forms.TextBox textBox_mask;
		  private System.Windows.Forms.Button button_ok;
		  private System.Windows.Forms.Button button_cancel;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the layout. No click handlers are attached on this path.
        /// </summary>
        public AddMaskFile()
        {
            InitializeComponent();
        }

        // конструктор диалогового окна
        public AddMaskFile(SearchFilesMask sfm)
        {
            InitializeComponent();

            // Must be set before the handlers can fire, since OnOk adds the mask through this
            // reference.
            SFMask = sfm;

		      // Связываем программные объекты с их визуальными представлениями
            //чтобы в будущем обращаться к ним из других методов класса.
        		Ok = button_ok;
            // Привязываем кнопке Ok панель формы
        		Ok.Parent = this;
            // устанавливаем обработчик события
        		Ok.Click += new EventHandler(OnOk);

        		Cancel = button_cancel;
        		Cancel.Parent = this;
        		Cancel.Click += new EventHandler(OnCancel);

        		Mask = textBox_mask;
        		Mask.Parent = this;

        }

		  void OnOk(object obj, EventArgs ea)
		  {
			  // The only check is for a dot somewhere in the text. "*.txt" or "a.b" pass, while
			  // "readme" and an empty box are rejected. Duplicates are accepted.
			  if(Mask.Text.IndexOf('.') > -1)
			  {
				  SFMask.MaskFiles.Items.Add(Mask.Text);
				  // Closing ends ShowDialog in OnAddMask, which then disposes this dialog.
				  Close();
			  }
			  else
			  {
                MessageBox.Show("Правильно введите маску файла - имя.расширение.", "Ошибка", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                // Selecting the whole text lets the user type over the rejected mask at once.
                Mask.SelectionStart = 0;
                Mask.SelectionLength = Mask.Text.Length;
				  Mask.Select();
			  }				
		  }

        //закрывает диалоговое окно
        void OnCancel(object obj, EventArgs ea)
        {
            // Adds nothing. The mask list stays as it was.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_mask = new System.Windows.Forms.TextBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(187, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Введите маску для поиска файлов:";
            // 
            // textBox_mask
            // 
            this.textBox_mask.Location = new System.Drawing.Point(11, 28);
            this.textBox_mask.Name = "textBox_mask";
            this.textBox_mask.Size = new System.Drawing.Size(202, 20);
            this.textBox_mask.TabIndex = 1;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(11, 61);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(85, 22);
            this.button_ok.TabIndex = 2;
            this.button_ok.Text = "Ok";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(128, 61);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(85, 22);
            this.button_cancel.TabIndex = 2;
            this.button_cancel.Text = "Cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // AddMaskFile
            // 
            this.ClientSize = new System.Drawing.Size(225, 94);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.textBox_mask);
            this.Controls.Add(this.label1);
            this.Name = "AddMaskFile";
            this.Text = "Ввод маски";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
