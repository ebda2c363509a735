namespace hw_59
{
    partial class PictureView
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.Windows.Forms.TreeView tree;
        private System.Windows.Forms.ListView list;
        private System.Windows.Forms.PictureBox picture;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            tree = new System.Windows.Forms.TreeView();
            list = new System.Windows.Forms.ListView();
            picture = new System.Windows.Forms.PictureBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(picture)).BeginInit();
            SuspendLayout();
            // 
            // tree
            // 
            tree.Location = new System.Drawing.Point(14, 21);
            tree.Name = "tree";
            tree.Size = new System.Drawing.Size(212, 303);
            tree.TabIndex = 0;
            // 
            // list
            // 
            list.FullRowSelect = true;
            list.GridLines = true;
            list.Location = new System.Drawing.Point(14, 353);
            list.MultiSelect = false;
            list.Name = "list";
            list.Size = new System.Drawing.Size(212, 159);
            list.TabIndex = 1;
            list.UseCompatibleStateImageBehavior = false;
            list.View = System.Windows.Forms.View.Details;
            // 
            // picture
            // 
            picture.Location = new System.Drawing.Point(245, 21);
            picture.Name = "picture";
            picture.Size = new System.Drawing.Size(335, 490);
            picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picture.TabIndex = 2;
            picture.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 3);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(46, 13);
            label1.TabIndex = 3;
            label1.Text = "Дерево";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(15, 334);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(44, 13);
            label2.TabIndex = 4;
            label2.Text = "Список";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(242, 3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 13);
            label3.TabIndex = 5;
            label3.Text = "Изображение";
            // 
            // PictureView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(595, 522);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(picture);
            Controls.Add(list);
            Controls.Add(tree);
            MaximizeBox = false;
            Name = "PictureView";
            Text = "PictureView";
            ((System.ComponentModel.ISupportInitialize)(picture)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
 
        #endregion
    }
}
