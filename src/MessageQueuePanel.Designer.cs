partial class MessageQueuePanel
{

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        this.SplitContainer = new System.Windows.Forms.SplitContainer();
        this.InformationMessageDisplay = new System.Windows.Forms.Label();
        this.MessageGridView = new System.Windows.Forms.DataGridView();
        this.COL_Message = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.COL_MessageType = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.COL_TimeStamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.COL_RetryFromSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.ConfirmRetryButton = new System.Windows.Forms.Button();
        this.MoveToSourceQueueButton = new System.Windows.Forms.Button();
        this.ReturnMessageToSourceButton = new System.Windows.Forms.Button();
        this.ShowTimeoutMessages = new System.Windows.Forms.CheckBox();
        this._MessageDetails = new EntryViewer();
        ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
        this.SplitContainer.Panel1.SuspendLayout();
        this.SplitContainer.Panel2.SuspendLayout();
        this.SplitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.MessageGridView)).BeginInit();
        this.TableLayoutPanel.SuspendLayout();
        this.FlowLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.SplitContainer.Location = new System.Drawing.Point(3, 33);
        this.SplitContainer.Name = "splitContainer";
        this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // SplitContainer.Panel1
        // 
        this.SplitContainer.Panel1.Controls.Add(this.InformationMessageDisplay);
        this.SplitContainer.Panel1.Controls.Add(this.MessageGridView);
        // 
        // SplitContainer.Panel2
        // 
        this.SplitContainer.Panel2.Controls.Add(this._MessageDetails);
        this.SplitContainer.Size = new System.Drawing.Size(578, 317);
        this.SplitContainer.SplitterDistance = 120;
        this.SplitContainer.TabIndex = 2;
        this.SplitContainer.TabStop = false;
        // 
        // InformationMessageDisplay
        // 
        this.InformationMessageDisplay.AutoSize = true;
        this.InformationMessageDisplay.BackColor = System.Drawing.SystemColors.AppWorkspace;
        this.InformationMessageDisplay.Location = new System.Drawing.Point(7, 28);
        this.InformationMessageDisplay.Name = "informationMessage";
        this.InformationMessageDisplay.Size = new System.Drawing.Size(74, 13);
        this.InformationMessageDisplay.TabIndex = 1;
        this.InformationMessageDisplay.Text = "Message here";
        this.InformationMessageDisplay.Visible = false;
        // 
        // MessageGridView
        // 
        this.MessageGridView.AllowUserToAddRows = false;
        this.MessageGridView.AllowUserToDeleteRows = false;
        this.MessageGridView.AllowUserToResizeRows = false;
        this.MessageGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.MessageGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.MessageGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.MessageGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.COL_Message,
        this.COL_MessageType,
        this.COL_TimeStamp,
        this.COL_RetryFromSource});
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.MessageGridView.DefaultCellStyle = dataGridViewCellStyle2;
        this.MessageGridView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.MessageGridView.Location = new System.Drawing.Point(0, 0);
        this.MessageGridView.Name = "messageGridFrame";
        this.MessageGridView.ReadOnly = true;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.MessageGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.MessageGridView.RowHeadersWidth = 25;
        this.MessageGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.MessageGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.MessageGridView.Size = new System.Drawing.Size(578, 120);
        this.MessageGridView.StandardTab = true;
        this.MessageGridView.TabIndex = 0;
        this.MessageGridView.SelectionChanged += new System.EventHandler(this.MessageSelected);
        this.MessageGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DeleteSelectedMessage);
        // 
        // COL_Message
        // 
        this.COL_Message.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.COL_Message.HeaderText = "Message";
        this.COL_Message.MinimumWidth = 200;
        this.COL_Message.Name = "COL_Message";
        this.COL_Message.ReadOnly = true;
        this.COL_Message.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.COL_Message.Width = 200;
        // 
        // COL_MessageType
        // 
        this.COL_MessageType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.COL_MessageType.HeaderText = "Type";
        this.COL_MessageType.Name = "COL_MessageType";
        this.COL_MessageType.ReadOnly = true;
        this.COL_MessageType.Width = 89;
        // 
        // COL_TimeStamp
        // 
        this.COL_TimeStamp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.COL_TimeStamp.HeaderText = "Time Sent";
        this.COL_TimeStamp.Name = "COL_TimeStamp";
        this.COL_TimeStamp.ReadOnly = true;
        this.COL_TimeStamp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.COL_TimeStamp.Width = 82;
        // 
        // COL_RetryFromSource
        // 
        this.COL_RetryFromSource.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.COL_RetryFromSource.HeaderText = "";
        this.COL_RetryFromSource.Name = "COL_RetryFromSource";
        this.COL_RetryFromSource.ReadOnly = true;
        // 
        // TableLayoutPanel
        // 
        this.TableLayoutPanel.ColumnCount = 1;
        this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.TableLayoutPanel.Controls.Add(this.SplitContainer, 0, 1);
        this.TableLayoutPanel.Controls.Add(this.FlowLayoutPanel, 0, 0);
        this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.TableLayoutPanel.Name = "tableLayoutPanel";
        this.TableLayoutPanel.RowCount = 2;
        this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.TableLayoutPanel.Size = new System.Drawing.Size(584, 353);
        this.TableLayoutPanel.TabIndex = 3;
        // 
        // FlowLayoutPanel
        // 
        this.FlowLayoutPanel.Controls.Add(this.ConfirmRetryButton);
        this.FlowLayoutPanel.Controls.Add(this.MoveToSourceQueueButton);
        this.FlowLayoutPanel.Controls.Add(this.ReturnMessageToSourceButton);
        this.FlowLayoutPanel.Controls.Add(this.ShowTimeoutMessages);
        this.FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.FlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
        this.FlowLayoutPanel.Name = "flowLayoutPanel";
        this.FlowLayoutPanel.Size = new System.Drawing.Size(584, 30);
        this.FlowLayoutPanel.TabIndex = 3;
        // 
        // ConfirmRetryButton
        // 
        this.ConfirmRetryButton.Location = new System.Drawing.Point(3, 3);
        this.ConfirmRetryButton.Name = "confirmRetryButton";
        this.ConfirmRetryButton.Size = new System.Drawing.Size(149, 23);
        this.ConfirmRetryButton.TabIndex = 0;
        this.ConfirmRetryButton.Text = "Retry selected messages";
        this.ConfirmRetryButton.UseVisualStyleBackColor = true;
        this.ConfirmRetryButton.Click += new System.EventHandler(this.ConfirmMessageReturn);
        // 
        // MoveToSourceQueueButton
        // 
        this.MoveToSourceQueueButton.Location = new System.Drawing.Point(158, 3);
        this.MoveToSourceQueueButton.Name = "MoveToSourceQueueButton";
        this.MoveToSourceQueueButton.Size = new System.Drawing.Size(149, 23);
        this.MoveToSourceQueueButton.TabIndex = 1;
        this.MoveToSourceQueueButton.Text = "Retry all these messages";
        this.MoveToSourceQueueButton.UseVisualStyleBackColor = true;
        this.MoveToSourceQueueButton.Click += new System.EventHandler(this.ConfirmMessageMoveToDestinationQueue);
        // 
        // ReturnMessageToSourceButton
        // 
        this.ReturnMessageToSourceButton.Location = new System.Drawing.Point(313, 3);
        this.ReturnMessageToSourceButton.Name = "ReturnMessageToSourceButton";
        this.ReturnMessageToSourceButton.Size = new System.Drawing.Size(109, 23);
        this.ReturnMessageToSourceButton.TabIndex = 2;
        this.ReturnMessageToSourceButton.Text = "Return to source";
        this.ReturnMessageToSourceButton.UseVisualStyleBackColor = true;
        this.ReturnMessageToSourceButton.Click += new System.EventHandler(this.ReturnMessageToSourceQueue);
        // 
        // ShowTimeoutMessages
        // 
        this.ShowTimeoutMessages.Location = new System.Drawing.Point(428, 3);
        this.ShowTimeoutMessages.Name = "CheckBoxShowTimeoutMessages";
        this.ShowTimeoutMessages.Size = new System.Drawing.Size(133, 24);
        this.ShowTimeoutMessages.TabIndex = 3;
        this.ShowTimeoutMessages.Text = "Show Timeouts";
        this.ShowTimeoutMessages.UseVisualStyleBackColor = true;
        this.ShowTimeoutMessages.CheckedChanged += new System.EventHandler(this.ShowTimeoutMessages_Checked);
        // 
        // _MessageDetails
        // 
        this._MessageDetails.Dock = System.Windows.Forms.DockStyle.Fill;
        this._MessageDetails.Location = new System.Drawing.Point(0, 0);
        this._MessageDetails.Name = "_MessageDetails";
        this._MessageDetails.Size = new System.Drawing.Size(578, 193);
        this._MessageDetails.TabIndex = 0;
        // 
        // MessageQueuePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.TableLayoutPanel);
        this.Name = "MessageList";
        this.Size = new System.Drawing.Size(584, 353);
        this.SplitContainer.Panel1.ResumeLayout(false);
        this.SplitContainer.Panel1.PerformLayout();
        this.SplitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
        this.SplitContainer.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.MessageGridView)).EndInit();
        this.TableLayoutPanel.ResumeLayout(false);
        this.FlowLayoutPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }


    private System.Windows.Forms.SplitContainer SplitContainer;
    private System.Windows.Forms.DataGridView MessageGridView;
    private System.Windows.Forms.Label InformationMessageDisplay;
    private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
    private System.Windows.Forms.FlowLayoutPanel FlowLayoutPanel;
    private System.Windows.Forms.Button ConfirmRetryButton;
    private System.Windows.Forms.Button MoveToSourceQueueButton;
    private EntryViewer _MessageDetails;
    private System.Windows.Forms.DataGridViewTextBoxColumn COL_Message;
    private System.Windows.Forms.DataGridViewTextBoxColumn COL_MessageType;
    private System.Windows.Forms.DataGridViewTextBoxColumn COL_TimeStamp;
    private System.Windows.Forms.DataGridViewTextBoxColumn COL_RetryFromSource;
    private System.Windows.Forms.Button ReturnMessageToSourceButton;
    private System.Windows.Forms.CheckBox ShowTimeoutMessages;
}
