/*
 * Shows a tree of package manifests. Each root MessageNode has a primary and a secondary
 * MessageTypeNode under it. Selecting a MessageTypeNode passes its ManifestValue to the handlers
 * held in _entrySelected. A callback on the shared BusAccess.Hub timer moves itself onto the UI
 * thread, then collapses the roots and refreshes message counts. The add button opens a dialog
 * whose result replaces every root node.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public sealed partial class MessageBrowser : UserControl
{
    /// <summary>
    /// Multicast delegate of selection subscribers, changed only through the lock-free add and
    /// remove loops below.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private EntryHandler _entrySelected;
    private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
    private readonly ToolStripMenuItem _expandAllMenu;
    private readonly ToolStripMenuItem _collapseAllMenu;
    private readonly ToolStripMenuItem _deleteMenu;
    private IContainer _components = null;

    public MessageBrowser()
    {
        InitializeComponent();
        // The order of the images fixes the ImageIndex values the nodes use: 0 root, 1 message, 2
        // message type, 3 namespace.
        var imageList = new ImageList();
        imageList.Images.AddRange(new Image[] {
            ImageResources.GetRootIcon(),
            ImageResources.GetMessageIcon(),
            ImageResources.GetMessageTypeIcon(), ImageResources.GetNamespaceIcon() });
        _messagesTreeView.ImageList = imageList;

        _expandAllMenu = new ToolStripMenuItem("Expand all", null, ExpandAllMenuClick);
        _collapseAllMenu = new ToolStripMenuItem("Collapse all", null, CollapseAllMenuClick);
        _deleteMenu = new ToolStripMenuItem("Delete", null, DeleteMenuClick);
        contextMenu.Items.AddRange(new ToolStripItem[] { _expandAllMenu, _collapseAllMenu, new ToolStripSeparator(), _deleteMenu });
        _messagesTreeView.ContextMenuStrip = contextMenu;

        // PeriodicRefresh checks for itself whether it is on the UI thread, so the timer may call
        // it from any thread.
        BusAccess.Hub.AddHandler(PeriodicRefresh);
    }

    public void AddSelectionHandler(EntryHandler eventHandler)
    {
        var initialValue = _entrySelected;
        EntryHandler lastValue;
        // If another thread swaps the field between the read and the CompareExchange, the call
        // returns that newer delegate instead of lastValue. The loop then recombines from it, so
        // no subscriber is lost.
        do
        {
            lastValue = initialValue;
            var newValue = (EntryHandler)Delegate.Combine(lastValue, eventHandler);
            initialValue = System.Threading.Interlocked.CompareExchange(ref _entrySelected, newValue, lastValue);
        } while (initialValue != lastValue);
    }

    public void RemoveSelectionHandler(EntryHandler eventHandler)
    {
        var initialValue = _entrySelected;
        EntryHandler lastValue;
        do
        {
            lastValue = initialValue;
            // Delegate.Remove leaves the list unchanged when the handler is absent. Removing the
            // only handler leaves null, which OnEntrySelected checks for.
            var newValue = (EntryHandler)Delegate.Remove(lastValue, eventHandler);
            initialValue = System.Threading.Interlocked.CompareExchange(ref _entrySelected, newValue, lastValue);
        } while (initialValue != lastValue);
    }

    void DeleteMenuClick(object sender, EventArgs e)
    {
        if (_messagesTreeView.SelectedNode != null)
        {
            _messagesTreeView.Nodes.Remove(_messagesTreeView.SelectedNode);
        }
    }

    void ExpandAll()
    {
        // Expand opens only each root's own level, while the Collapse all menu collapses the whole
        // tree.
        foreach(TreeNode taskNode in _messagesTreeView.Nodes)
        {
            taskNode.Expand();
        }
    }

    void ExpandAllMenuClick(object sender, EventArgs e)
    {
        ExpandAll();
    }

    void CollapseAllMenuClick(object sender, EventArgs e)
    {
        _messagesTreeView.CollapseAll();
    }

    void PeriodicRefresh()
    {
        // Off the UI thread, this call re-enters the method there synchronously. In that re-entry
        // the check is false and the body runs. The return stops the body from running a second
        // time on the calling thread.
        if (BusAccess.TryRunOnUiThread(PeriodicRefresh))
        {
            return;
        }
        CollapseAll();
        UpdateMessageCounts();
    }

    void CollapseAll()
    {
        var taskNodes = _messagesTreeView.Nodes.OfType<MessageNode>();
        foreach (var taskNode in taskNodes)
        {
            taskNode.CollapseAll();
        }
    }

    void UpdateMessageCounts()
    {
        // ToList enumerates the roots once for both the check and the loop. With no pending
        // messages anywhere, the method returns early without suspending tree painting.
        var taskNodes = _messagesTreeView.Nodes.OfType<MessageNode>().ToList();
        if (!taskNodes.Any(tn => tn.HasPendingMessages()))
        {
            return;
        }
        _messagesTreeView.BeginUpdate();
        try
        {
            foreach (var taskNode in taskNodes)
            {
                taskNode.UpdateMessageCount();
            }
        }
        finally
        {
            // In finally, so painting resumes even if a node's update throws.
            _messagesTreeView.EndUpdate();
        }
    }

    public void AddTaskDefinition(string path)
    {
        // A path that the manifest constructor rejects throws, and the node is simply not added.
        try
        {
            _messagesTreeView.Nodes.Add(new MessageNode(path));
        }
        catch (Exception)
        {
        }
    }

    void MessagesTreeViewAfterSelect(object sender, TreeViewEventArgs e)
    {
        // Root nodes and entries with a null manifest value raise nothing.
        var typeNode = e.Node as MessageTypeNode;
        if (typeNode != null)
        {
            var value = typeNode.GetManifestValue();
            if (value != null)
            {
                OnEntrySelected(value);
            }
        }
    }

    void OnEntrySelected(ManifestValue value)
    {
        // Copying to a local first means a concurrent removal between the null check and the call
        // cannot leave a null to invoke.
        var handler = _entrySelected;
        if (handler != null)
        {
            handler(value);
        }
    }

    void AddTaskDefinitionButtonClick(object sender, EventArgs e)
    {
        var wizard = new MessageListDialog();
        // The dialog starts from the current manifests. Cancelling leaves the tree as it was.
        wizard.SetTaskDefinitions(_messagesTreeView.Nodes.OfType<MessageNode>().Select(tn => tn.GetManifest()));
        if (wizard.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        LoadTaskDefinitions(wizard.GetTaskDefinitions());
    }

    void LoadTaskDefinitions(IEnumerable<PackageManifest> taskDefinitions)
    {
        // Clearing first replaces every root. Any manifest whose node constructor throws is
        // skipped, and the others still load.
        _messagesTreeView.Nodes.Clear();
        foreach (var taskDefinition in taskDefinitions)
        {
            try
            {
                _messagesTreeView.Nodes.Add(new MessageNode(taskDefinition));
            }
            catch (Exception)
            {
            }
        }
    }

    public IEnumerable<PackageManifest> GetTaskDefinitions()
    {
        // Lazy, so each enumeration reflects the tree at that moment.
        return _messagesTreeView.Nodes.OfType<MessageNode>().Select(tn => tn.GetManifest());
    }

    void MessagesTreeViewMouseDown(object sender, MouseEventArgs e)
    {
        // Selecting on any mouse button means a right click selects the node before the context
        // menu opens. Delete then removes that node.
        var node = _messagesTreeView.GetNodeAt(e.Location);
        if (node == null)
        {
            return;
        }
        _messagesTreeView.SelectedNode = node;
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
    /// Table row 0 is a fixed 30-pixel strip for the add button, and row 1 gives the tree all the
    /// remaining height.
    /// </summary>
    private void InitializeComponent()
    {
        _messagesTreeView = new System.Windows.Forms.TreeView();
        _tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        _flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        _addTaskDefinitionButton = new System.Windows.Forms.Button();
        _tableLayoutPanel.SuspendLayout();
        _flowLayoutPanel.SuspendLayout();
        SuspendLayout();
        // 
        // _messagesTreeView
        // 
        _messagesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
        _messagesTreeView.HideSelection = false;
        _messagesTreeView.Location = new System.Drawing.Point(3, 33);
        _messagesTreeView.Name = "_messagesTreeView";
        _messagesTreeView.Size = new System.Drawing.Size(234, 237);
        _messagesTreeView.TabIndex = 0;
        _messagesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(MessagesTreeViewAfterSelect);
        _messagesTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(MessagesTreeViewMouseDown);
        // 
        // _tableLayoutPanel
        // 
        _tableLayoutPanel.ColumnCount = 1;
        _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        _tableLayoutPanel.Controls.Add(_messagesTreeView, 0, 1);
        _tableLayoutPanel.Controls.Add(_flowLayoutPanel, 0, 0);
        _tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        _tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        _tableLayoutPanel.Name = "_tableLayoutPanel";
        _tableLayoutPanel.RowCount = 2;
        _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
        _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        _tableLayoutPanel.Size = new System.Drawing.Size(240, 273);
        _tableLayoutPanel.TabIndex = 1;
        // 
        // _flowLayoutPanel
        // 
        _flowLayoutPanel.Controls.Add(_addTaskDefinitionButton);
        _flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        _flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
        _flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
        _flowLayoutPanel.Name = "_flowLayoutPanel";
        _flowLayoutPanel.Size = new System.Drawing.Size(240, 30);
        _flowLayoutPanel.TabIndex = 1;
        // 
        // _addTaskDefinitionButton
        // 
        _addTaskDefinitionButton.Location = new System.Drawing.Point(3, 3);
        _addTaskDefinitionButton.Name = "_addTaskDefinitionButton";
        _addTaskDefinitionButton.Size = new System.Drawing.Size(110, 23);
        _addTaskDefinitionButton.TabIndex = 0;
        _addTaskDefinitionButton.Text = "Add task definition";
        _addTaskDefinitionButton.UseVisualStyleBackColor = true;
        _addTaskDefinitionButton.Click += new System.EventHandler(AddTaskDefinitionButtonClick);
        // 
        // MessageBrowser
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(_tableLayoutPanel);
        Name = "MessageViewerControl";
        Size = new System.Drawing.Size(240, 273);
        _tableLayoutPanel.ResumeLayout(false);
        _flowLayoutPanel.ResumeLayout(false);
        ResumeLayout(false);
    }

    private System.Windows.Forms.TreeView _messagesTreeView;
    private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
    private System.Windows.Forms.FlowLayoutPanel _flowLayoutPanel;
    private System.Windows.Forms.Button _addTaskDefinitionButton;

    private sealed partial class MessageTypeNode : TreeNode
    {
        private int _messageCount;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ManifestValue _manifestValue;
        private bool _isTransformUsed = true;

        public MessageTypeNode(ManifestValue value)
        {
            SetManifestValue(value);
            // Type attributes get icon 2 and the rest get icon 1. The child built below first gets
            // 1 or 2 in its own constructor, then the object initializer overrides it to 3.
            ImageIndex = SelectedImageIndex = GetManifestValue().GetAttribute() == ManifestAttribute.Type ? 2 : 1;
            if (GetManifestValue().HasChildValue())
            {
                // Recursive, so each child value nests one level further until HasChildValue is
                // false.
                Nodes.Add(new MessageTypeNode(GetManifestValue().GetChildValue()) { ImageIndex = 3, SelectedImageIndex = 3 });
            }
            RefreshState();
            UpdateMessageCount();
        }
    }

    private sealed partial class MessageNode : TreeNode
    {
        private bool _isLoaded;
        private bool _isRefreshing;
        private bool _hasPendingMessages;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private PackageManifest _manifest;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MessageTypeNode _primaryNode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MessageTypeNode _secondaryNode;

        public MessageNode(PackageManifest manifest)
        {
            SetManifest(manifest);
            // Primary is added before secondary, so they appear in that order under the root.
            SetPrimaryNode(new MessageTypeNode(GetManifest().PrimaryValue()));
            SetSecondaryNode(new MessageTypeNode(GetManifest().SecondaryValue()));
            Nodes.Add(GetPrimaryNode());
            Nodes.Add(GetSecondaryNode());
            ImageIndex = SelectedImageIndex = 0;
            CollapseAll();
            RefreshState();
        }

        /// <summary>
        /// A PackageManifest constructor that throws is caught in AddTaskDefinition.
        /// </summary>
        public MessageNode(string path) : this(new PackageManifest(path))
        {
        }
    }
}
