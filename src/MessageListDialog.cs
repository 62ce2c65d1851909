/*
 * Modal editor for the endpoint list: the caller fills it with SetTaskDefinitions, shows it and,
 * on OK, reads the edited list back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed class MessageListDialog : Form
{
    private MessageListView _messageListView;
    private Button _okButton;
    private Button _cancelButton;

    public MessageListDialog()
    {
        InitializeComponent();
    }

    public void SetTaskDefinitions(IEnumerable<PackageManifest> taskDefinitions)
    {
        _messageListView.SetTaskDefinitions(taskDefinitions);
    }

    public IEnumerable<PackageManifest> GetTaskDefinitions()
    {
        // ToList copies the list, so the result no longer follows the view.
        return _messageListView.GetTaskDefinitions().ToList();
    }

    private void InitializeComponent()
    {
        _messageListView = new MessageListView();
        _okButton = new System.Windows.Forms.Button();
        _cancelButton = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // _messageListView
        // 
        _messageListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        _messageListView.Location = new System.Drawing.Point(0, 0);
        _messageListView.Name = "_messageListView";
        _messageListView.Size = new System.Drawing.Size(500, 190);
        _messageListView.TabIndex = 0;
        // 
        // _okButton
        // 
        _okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        _okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        _okButton.Location = new System.Drawing.Point(332, 196);
        _okButton.Name = "_okButton";
        _okButton.Size = new System.Drawing.Size(75, 23);
        _okButton.TabIndex = 1;
        _okButton.Text = "OK";
        _okButton.UseVisualStyleBackColor = true;
        // 
        // _cancelButton
        // 
        _cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        _cancelButton.Location = new System.Drawing.Point(413, 196);
        _cancelButton.Name = "_cancelButton";
        _cancelButton.Size = new System.Drawing.Size(75, 23);
        _cancelButton.TabIndex = 2;
        _cancelButton.Text = "Cancel";
        _cancelButton.UseVisualStyleBackColor = true;
        // 
        // MessageListDialog
        // 
        AcceptButton = _okButton;
        CancelButton = _cancelButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(500, 228);
        Controls.Add(_messageListView);
        Controls.Add(_okButton);
        Controls.Add(_cancelButton);
        Name = "MessageListDialog";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Task definitions";
        ResumeLayout(false);
    }
}
