/*
 * Lists package manifests in a read-only grid, one row per manifest. Each row keeps the manifest
 * object in its Tag. The add button opens a MainForm2 dialog seeded with the current list, then
 * appends only returned manifests not already present. The remove button or the Delete key drops
 * every selected row.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed class MessageListView : UserControl
{
    private IContainer _components = null;
    private DataGridView _definitionsGridView;
    private DataGridViewTextBoxColumn _taskNameColumn;
    private DataGridViewTextBoxColumn _taskPathColumn;
    private Button _addDefinitionButton;
    private Button _removeDefinitionButton;

    public MessageListView()
    {
        InitializeComponent();
    }

    void AddDefinition(PackageManifest task)
    {
        var rowIndex = _definitionsGridView.Rows.Add(new object[] { task.PackageName(), task.FilePath() });
        // The Tag, not the displayed cells, is what GetTaskDefinitions reads back.
        _definitionsGridView.Rows[rowIndex].Tag = task;
    }

    public IEnumerable<PackageManifest> GetTaskDefinitions()
    {
        // Lazy, so callers that need a stable copy call ToList.
        return from DataGridViewRow row in _definitionsGridView.Rows select (PackageManifest)row.Tag;
    }

    public void SetTaskDefinitions(IEnumerable<PackageManifest> taskDefinitions)
    {
        _definitionsGridView.Rows.Clear();
        foreach (var taskDefinition in taskDefinitions)
        {
            AddDefinition(taskDefinition);
        }
    }

    void AddDefinitionButtonClick(object sender, EventArgs e)
    {
        var wizard = new MainForm2();
        wizard.SetTaskDefinitions(GetTaskDefinitions().ToList());
        if (wizard.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        foreach (var taskDefinition in wizard.GetTaskDefinitions())
        {
            // The grid is rescanned after each add. With default equality, a manifest returned
            // twice by the dialog is added only once.
            if (GetTaskDefinitions().Contains(taskDefinition))
            {
                continue;
            }
            AddDefinition(taskDefinition);
        }
    }

    void RemoveDefinitionButtonClick(object sender, EventArgs e)
    {
        RemoveDefinitions();
    }

    void RemoveDefinitions()
    {
        // Full-row selection means a selected cell selects its row, so SelectedRows covers what
        // the user picked.
        foreach (DataGridViewRow row in _definitionsGridView.SelectedRows)
        {
            _definitionsGridView.Rows.Remove(row);
        }
    }

    void DefinitionsGridViewKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            RemoveDefinitions();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (_components != null))
        {
            _components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Rows cannot be added or deleted by the grid itself. All changes go through AddDefinition and
    /// RemoveDefinitions.
    /// </summary>
    private void InitializeComponent()
    {
        _definitionsGridView = new System.Windows.Forms.DataGridView();
        _taskNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        _taskPathColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        _addDefinitionButton = new System.Windows.Forms.Button();
        _removeDefinitionButton = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(_definitionsGridView)).BeginInit();
        SuspendLayout();
        // 
        // _definitionsGridView
        // 
        _definitionsGridView.AllowUserToAddRows = false;
        _definitionsGridView.AllowUserToDeleteRows = false;
        _definitionsGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        _definitionsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        _definitionsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        _taskNameColumn,
        _taskPathColumn});
        _definitionsGridView.Location = new System.Drawing.Point(3, 5);
        _definitionsGridView.Name = "_definitionsGridView";
        _definitionsGridView.ReadOnly = true;
        _definitionsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        _definitionsGridView.Size = new System.Drawing.Size(494, 150);
        _definitionsGridView.TabIndex = 0;
        _definitionsGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(DefinitionsGridViewKeyUp);
        // 
        // _taskNameColumn
        // 
        _taskNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        _taskNameColumn.HeaderText = "Name";
        _taskNameColumn.Name = "_taskNameColumn";
        _taskNameColumn.ReadOnly = true;
        _taskNameColumn.Width = 99;
        // 
        // _taskPathColumn
        // 
        _taskPathColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        _taskPathColumn.HeaderText = "Transformer";
        _taskPathColumn.Name = "_taskPathColumn";
        _taskPathColumn.ReadOnly = true;
        // 
        // _addDefinitionButton
        // 
        _addDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        _addDefinitionButton.Location = new System.Drawing.Point(3, 161);
        _addDefinitionButton.Name = "_addDefinitionButton";
        _addDefinitionButton.Size = new System.Drawing.Size(75, 23);
        _addDefinitionButton.TabIndex = 1;
        _addDefinitionButton.Text = "Add...";
        _addDefinitionButton.UseVisualStyleBackColor = true;
        _addDefinitionButton.Click += new System.EventHandler(AddDefinitionButtonClick);
        // 
        // _removeDefinitionButton
        // 
        _removeDefinitionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        _removeDefinitionButton.Location = new System.Drawing.Point(84, 161);
        _removeDefinitionButton.Name = "_removeDefinitionButton";
        _removeDefinitionButton.Size = new System.Drawing.Size(75, 23);
        _removeDefinitionButton.TabIndex = 1;
        _removeDefinitionButton.Text = "Remove";
        _removeDefinitionButton.UseVisualStyleBackColor = true;
        _removeDefinitionButton.Click += new System.EventHandler(RemoveDefinitionButtonClick);
        // 
        // MessageListView
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(_addDefinitionButton);
        Controls.Add(_removeDefinitionButton);
        Controls.Add(_definitionsGridView);
        Name = "TaskDefinitionsWizard";
        Size = new System.Drawing.Size(500, 190);
        ((System.ComponentModel.ISupportInitialize)(_definitionsGridView)).EndInit();
        ResumeLayout(false);
    }
}
