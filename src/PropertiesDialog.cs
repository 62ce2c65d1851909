/*
 * Lets the user compose a message for a queue and send it on the shared bus, closing with OK only
 * once it is sent.
 */
using System;
using System.Windows.Forms;

public sealed class PropertiesDialog : Form
{
    private MessageEditor _messageEditor;
    private Button _sendButton;
    private Button _cancelButton;

    public PropertiesDialog()
    {
        InitializeComponent();
    }

    public void SetQueue(ManifestValue queue)
    {
        _messageEditor.SetQueue(queue);
    }

    void SendButtonClick(object sender, EventArgs e)
    {
        var message = _messageEditor.GetMessage();
        // A null message leaves the dialog open with nothing sent.
        if (message == null)
        {
            return;
        }
        BusAccess.Bus.Send(_messageEditor.GetQueue().ToString(), message);
        DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
        _messageEditor = new MessageEditor();
        _sendButton = new System.Windows.Forms.Button();
        _cancelButton = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // _messageEditor
        // 
        _messageEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        _messageEditor.Location = new System.Drawing.Point(0, 0);
        _messageEditor.Name = "_messageEditor";
        _messageEditor.Size = new System.Drawing.Size(395, 356);
        _messageEditor.TabIndex = 0;
        // 
        // _sendButton
        // 
        _sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        _sendButton.Location = new System.Drawing.Point(233, 362);
        _sendButton.Name = "_sendButton";
        _sendButton.Size = new System.Drawing.Size(75, 23);
        _sendButton.TabIndex = 1;
        _sendButton.Text = "Send";
        _sendButton.UseVisualStyleBackColor = true;
        _sendButton.Click += new System.EventHandler(SendButtonClick);
        // 
        // _cancelButton
        // 
        _cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        _cancelButton.Location = new System.Drawing.Point(314, 362);
        _cancelButton.Name = "_cancelButton";
        _cancelButton.Size = new System.Drawing.Size(75, 23);
        _cancelButton.TabIndex = 2;
        _cancelButton.Text = "Cancel";
        _cancelButton.UseVisualStyleBackColor = true;
        // 
        // PropertiesDialog
        // 
        CancelButton = _cancelButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(395, 394);
        Controls.Add(_messageEditor);
        Controls.Add(_sendButton);
        Controls.Add(_cancelButton);
        Name = "PropertiesDialog";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Send a message";
        ResumeLayout(false);
    }
}
