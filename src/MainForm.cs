/*
 * Hosts the endpoint browser and the queue panel side by side, and choosing a queue in the browser
 * shows it in the panel. Endpoint file paths persist between runs in a text file under application
 * data, one per line. Load reads them back after setting up the bus and before starting the shared
 * hub, and closing stops the hub before rewriting the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NServiceBus;

public sealed class MainForm : Form
{
    private SplitContainer _splitContainer;
    private MessageBrowser _messageBrowser;
    private MessageQueuePanel _messageQueuePanel;

    public MainForm()
    {
        InitializeComponent();
        _messageBrowser.AddSelectionHandler(_messageQueuePanel.SetCurrentQueue);
    }

    private static string GetSettingsPath()
    {
        // CreateDirectory returns an existing folder without error, so this also works on later
        // runs.
        var folder = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        return Path.Combine(folder.FullName, "NServiceBus.Tools.Management.Errors.ReturnToSourceQueue.txt");
    }

    void MainFormLoad(object sender, EventArgs e)
    {
        BusAccess.SetSynchronizationContext(SynchronizationContext.Current);
        BusAccess.Bus = new MsmqBus();
        var settingsPath = GetSettingsPath();
        if (File.Exists(settingsPath))
        {
            foreach (var path in File.ReadAllLines(settingsPath))
            {
                _messageBrowser.AddTaskDefinition(path);
            }
        }
        BusAccess.Hub.Start(2000);
    }

    void MainFormFormClosing(object sender, FormClosingEventArgs e)
    {
        BusAccess.Hub.Stop();
        File.WriteAllLines(GetSettingsPath(), _messageBrowser.GetTaskDefinitions().Select(m => m.FilePath()));
    }

    private void InitializeComponent()
    {
        _splitContainer = new System.Windows.Forms.SplitContainer();
        _messageBrowser = new MessageBrowser();
        _messageQueuePanel = new MessageQueuePanel();
        ((System.ComponentModel.ISupportInitialize)(_splitContainer)).BeginInit();
        _splitContainer.Panel1.SuspendLayout();
        _splitContainer.Panel2.SuspendLayout();
        _splitContainer.SuspendLayout();
        SuspendLayout();
        // 
        // _splitContainer
        // 
        _splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        _splitContainer.Location = new System.Drawing.Point(0, 0);
        _splitContainer.Name = "_splitContainer";
        // 
        // _splitContainer.Panel1
        // 
        _splitContainer.Panel1.Controls.Add(_messageBrowser);
        // 
        // _splitContainer.Panel2
        // 
        _splitContainer.Panel2.Controls.Add(_messageQueuePanel);
        _splitContainer.Size = new System.Drawing.Size(834, 461);
        _splitContainer.SplitterDistance = 240;
        _splitContainer.TabIndex = 0;
        // 
        // _messageBrowser
        // 
        _messageBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
        _messageBrowser.Name = "_messageBrowser";
        _messageBrowser.TabIndex = 0;
        // 
        // _messageQueuePanel
        // 
        _messageQueuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        _messageQueuePanel.Name = "_messageQueuePanel";
        _messageQueuePanel.TabIndex = 0;
        // 
        // MainForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(834, 461);
        Controls.Add(_splitContainer);
        Name = "MainForm";
        Text = "Return to source queue";
        Load += new System.EventHandler(MainFormLoad);
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainFormFormClosing);
        _splitContainer.Panel1.ResumeLayout(false);
        _splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(_splitContainer)).EndInit();
        _splitContainer.ResumeLayout(false);
        ResumeLayout(false);
    }
}
