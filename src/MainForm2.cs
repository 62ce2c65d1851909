/*
 * A dialog where the user types a file path or picks one through Browse, and the caller gets back
 * its own manifest list with that path appended. OK and Cancel close the dialog through their
 * DialogResult values, and Enter and Escape trigger them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class MainForm2 : Form
{
    private List<PackageManifest> _taskDefinitions;
    private Label _pathLabel;
    private TextBox _pathTextBox;
    private Button _browseButton;
    private Button _okButton;
    private Button _cancelButton;

    public MainForm2()
    {
        InitializeComponent();
    }

    public void SetTaskDefinitions(List<PackageManifest> value)
    {
        _taskDefinitions = value;
    }

    public List<PackageManifest> GetTaskDefinitions()
    {
        // The list is copied, so the caller's list stays unchanged; SetTaskDefinitions must be
        // called first, because copying a null list throws.
        var result = new List<PackageManifest>(_taskDefinitions);
        // An empty box adds nothing, and any non-empty text is added even if the same path is
        // already in the list.
        if (_pathTextBox.Text.Length != 0)
        {
            result.Add(new PackageManifest(_pathTextBox.Text));
        }
        return result;
    }

    void BrowseButtonClick(object sender, EventArgs e)
    {
        using (var dialog = new OpenFileDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _pathTextBox.Text = dialog.FileName;
            }
        }
    }

    private void InitializeComponent()
    {
        _pathLabel = new System.Windows.Forms.Label();
        _pathTextBox = new System.Windows.Forms.TextBox();
        _browseButton = new System.Windows.Forms.Button();
        _okButton = new System.Windows.Forms.Button();
        _cancelButton = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // _pathLabel
        // 
        _pathLabel.AutoSize = true;
        _pathLabel.Location = new System.Drawing.Point(9, 15);
        _pathLabel.Name = "_pathLabel";
        _pathLabel.Size = new System.Drawing.Size(29, 13);
        _pathLabel.TabIndex = 0;
        _pathLabel.Text = "Path";
        // 
        // _pathTextBox
        // 
        _pathTextBox.Location = new System.Drawing.Point(44, 12);
        _pathTextBox.Name = "_pathTextBox";
        _pathTextBox.Size = new System.Drawing.Size(340, 20);
        _pathTextBox.TabIndex = 1;
        // 
        // _browseButton
        // 
        _browseButton.Location = new System.Drawing.Point(390, 10);
        _browseButton.Name = "_browseButton";
        _browseButton.Size = new System.Drawing.Size(75, 23);
        _browseButton.TabIndex = 2;
        _browseButton.Text = "Browse...";
        _browseButton.UseVisualStyleBackColor = true;
        _browseButton.Click += new System.EventHandler(BrowseButtonClick);
        // 
        // _okButton
        // 
        _okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        _okButton.Location = new System.Drawing.Point(309, 45);
        _okButton.Name = "_okButton";
        _okButton.Size = new System.Drawing.Size(75, 23);
        _okButton.TabIndex = 3;
        _okButton.Text = "OK";
        _okButton.UseVisualStyleBackColor = true;
        // 
        // _cancelButton
        // 
        _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        _cancelButton.Location = new System.Drawing.Point(390, 45);
        _cancelButton.Name = "_cancelButton";
        _cancelButton.Size = new System.Drawing.Size(75, 23);
        _cancelButton.TabIndex = 4;
        _cancelButton.Text = "Cancel";
        _cancelButton.UseVisualStyleBackColor = true;
        // 
        // MainForm2
        // 
        AcceptButton = _okButton;
        CancelButton = _cancelButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(477, 80);
        Controls.Add(_pathLabel);
        Controls.Add(_pathTextBox);
        Controls.Add(_browseButton);
        Controls.Add(_okButton);
        Controls.Add(_cancelButton);
        Name = "MainForm2";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Add task definition";
        ResumeLayout(false);
        PerformLayout();
    }
}
