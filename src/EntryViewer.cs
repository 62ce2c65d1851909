/*
 * A read-only, monospaced text view without word wrap that shows a queue message's id, its label,
 * a blank line and then the body text; ClearEntry empties the view.
 */
using System;
using System.Windows.Forms;

public sealed class EntryViewer : UserControl
{
    private TextBox _entryTextBox;

    public EntryViewer()
    {
        InitializeComponent();
    }

    public void ShowEntry(QueueMessage message)
    {
        _entryTextBox.Text = "Id: " + message.GetId() + Environment.NewLine
            + "Label: " + message.GetLabel() + Environment.NewLine + Environment.NewLine
            + message.ReadBodyText();
    }

    public void ClearEntry()
    {
        _entryTextBox.Text = string.Empty;
    }

    private void InitializeComponent()
    {
        _entryTextBox = new System.Windows.Forms.TextBox();
        SuspendLayout();
        // 
        // _entryTextBox
        // 
        _entryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        _entryTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        _entryTextBox.Multiline = true;
        _entryTextBox.Name = "_entryTextBox";
        _entryTextBox.ReadOnly = true;
        _entryTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        _entryTextBox.TabIndex = 0;
        _entryTextBox.WordWrap = false;
        // 
        // EntryViewer
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(_entryTextBox);
        Name = "EntryViewer";
        Size = new System.Drawing.Size(578, 193);
        ResumeLayout(false);
        PerformLayout();
    }
}
