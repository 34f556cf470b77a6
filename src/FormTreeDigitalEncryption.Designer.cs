using GALVORIODef;

namespace LanreVel
{
    partial class FormTreeDigitalEncryption
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewDataSet = new DataGridViewExTree();
            this.columnItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnData = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDataSet
            // 
            this.dataGridViewDataSet.AllowUserToAddRows = false;
            this.dataGridViewDataSet.AllowUserToDeleteRows = false;
            this.dataGridViewDataSet.AllowUserToResizeColumns = false;
            this.dataGridViewDataSet.AllowUserToResizeRows = false;
            this.dataGridViewDataSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewDataSet.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewDataSet.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewDataSet.CheckComboMethod = null;
            this.dataGridViewDataSet.CheckMethod = null;
            this.dataGridViewDataSet.CheckMethodPast = null;
            this.dataGridViewDataSet.ClipboardPast = false;
            this.dataGridViewDataSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDataSet.ColumnHeadersVisible = false;
            this.dataGridViewDataSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnItem,
            this.columnData});
            this.dataGridViewDataSet.DataChkDisable = true;
            this.dataGridViewDataSet.DataSetFlag = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDataSet.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewDataSet.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewDataSet.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewDataSet.MultiSelect = false;
            this.dataGridViewDataSet.Name = "dataGridViewDataSet";
            this.dataGridViewDataSet.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.dataGridViewDataSet.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDataSet.RowSelectMode = false;
            this.dataGridViewDataSet.RowTemplate.Height = 21;
            this.dataGridViewDataSet.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewDataSet.SelBackColor = System.Drawing.Color.LightCyan;
            this.dataGridViewDataSet.SelCellColor = System.Drawing.Color.LemonChiffon;
            this.dataGridViewDataSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewDataSet.ShowCellToolTips = false;
            this.dataGridViewDataSet.Size = new System.Drawing.Size(340, 453);
            this.dataGridViewDataSet.StandardTab = true;
            this.dataGridViewDataSet.TabIndex = 14;
            this.dataGridViewDataSet.TabStop = false;
            this.dataGridViewDataSet.TreeModeFlag = true;
            this.dataGridViewDataSet.UpdateData = null;
            this.dataGridViewDataSet.UseCulumnIndex = -1;
            this.dataGridViewDataSet.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDataSet_CellDoubleClick);
            this.dataGridViewDataSet.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDataSet_CellValueChanged);
            this.dataGridViewDataSet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewDataSet_KeyDown);
            // 
            // columnItem
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.columnItem.DefaultCellStyle = dataGridViewCellStyle3;
            this.columnItem.Frozen = true;
            this.columnItem.HeaderText = "項目";
            this.columnItem.Name = "columnItem";
            this.columnItem.ReadOnly = true;
            this.columnItem.Width = 200;
            // 
            // columnData
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.columnData.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnData.Frozen = true;
            this.columnData.HeaderText = "設定値";
            this.columnData.Name = "columnData";
            this.columnData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnData.Width = 140;
            // 
            // FormTreeDigitalEncryption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 450);
            this.Controls.Add(this.dataGridViewDataSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormTreeDigitalEncryption";
            this.Text = "FormTreeDigitalEncryption";
            this.Load += new System.EventHandler(this.FormTreeDigitalEncryption_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridViewExTree dataGridViewDataSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnItem;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnData;
    }
}
