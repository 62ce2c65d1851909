/*
 * Each test uses fresh queue names, shows a MessageBrowser in its own form, and reaches the
 * browser's private fields through the Queues helpers. Dialogs are answered by handlers queued
 * before the click that opens them, and hub ticks are driven by hand.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tree of endpoints, its context menu and the dialogs that list and add endpoints.
public class EndpointTests : IDisposable
{
    private readonly string _input = Queues.NewName();
    private readonly string _error = Queues.NewName();
    private readonly MessageBrowser _browser = new MessageBrowser();
    private readonly Form _form;

    public EndpointTests()
    {
        _form = Queues.Show(_browser);
    }

    public void Dispose()
    {
        // Leaves the shared hub, which would otherwise keep calling this browser's refresh after
        // the form is gone.
        Queues.Detach(_browser, "PeriodicRefresh");
        _form.Dispose();
    }

    private TreeView Tree()
    {
        return Queues.Field<TreeView>(_browser, "_messagesTreeView");
    }

    private string[] Texts(TreeNodeCollection nodes)
    {
        return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    [Fact]
    public void ShowsEachEndpointWithItsQueuesAndTheirCountsAndSelectsAQueue()
    {
        var audit = Queues.NewName();
        Queues.Put(_input, "", Queues.Body("PlaceOrder"));
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("PlaceOrder"));
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("TimeoutMessage"));
        _browser.AddTaskDefinition(Queues.Endpoint("Shop", _input, _error, audit));
        // A missing assembly adds no node, so the tree still holds a single endpoint below.
        _browser.AddTaskDefinition("/nowhere/Missing.dll");
        var endpoint = Tree().Nodes.Cast<TreeNode>().Single();
        Assert.Equal("Shop", endpoint.Text);
        // The error count is 2: the timeout message counts like any other.
        Assert.Equal(new[] { _input + "@localhost (1)", _error + "@localhost (2)" }, Texts(endpoint.Nodes));
        Assert.Equal(new[] { audit + "@localhost (0)" }, Texts(endpoint.Nodes[0].Nodes));

        ManifestValue selected = null;
        _browser.AddSelectionHandler(value => selected = value);
        // Selecting a node calls the handler at once, so selected is already set on the next line.
        Tree().SelectedNode = endpoint.Nodes[1];
        Assert.Equal(ManifestAttribute.Error, selected.GetQueueType());
        Assert.Equal(_error + "@localhost", selected.ToString());
    }

    [Fact]
    public void CountsFollowTheQueuesAtTheHubsTicks()
    {
        // An unreachable error host still gets a node, counted 0.
        _browser.AddTaskDefinition(Queues.Endpoint("Shop", _input, "error@nosuchhost", null));
        // The node is kept because ticks must update it in place for its text to change.
        var input = Tree().Nodes[0].Nodes[0];
        Assert.Equal("error@nosuchhost (0)", Tree().Nodes[0].Nodes[1].Text);
        Queues.Put(_input, "", Queues.Body("PlaceOrder"));
        Queues.Tick(_browser, "PeriodicRefresh");
        Assert.Equal(_input + "@localhost (1)", input.Text);
        Queues.Take(_input);
        Queues.Tick(_browser, "PeriodicRefresh");
        Assert.Equal(_input + "@localhost (0)", input.Text);
    }

    [Fact]
    public void TheDialogsPutExactlyTheListedEndpointsInTheTree()
    {
        var shop = Queues.Endpoint("Shop", _input, _error, null);
        var billing = Queues.Endpoint("Billing", Queues.NewName(), Queues.NewName(), null);
        _browser.AddTaskDefinition(shop);
        var add = Queues.Field<Button>(_browser, "_addTaskDefinitionButton");

        // Queued before the click, because ShowDialog blocks until the window closes.
        Queues.Answer("Task definitions", dialog =>
        {
            var list = Queues.Field<MessageListView>(dialog, "_messageListView");
            Queues.Answer("Add task definition", path => path.DialogResult = DialogResult.Cancel);
            Queues.Field<Button>(list, "_addDefinitionButton").PerformClick();
            dialog.DialogResult = DialogResult.Cancel;
        });
        add.PerformClick();
        // Cancelling both dialogs leaves the tree unchanged.
        Assert.Equal(new[] { "Shop" }, Texts(Tree().Nodes));

        Queues.Answer("Task definitions", dialog =>
        {
            var list = Queues.Field<MessageListView>(dialog, "_messageListView");
            foreach (var path in new[] { billing, shop })
            {
                Queues.Answer("Add task definition", form =>
                {
                    Queues.Field<TextBox>(form, "_pathTextBox").Text = path;
                    form.DialogResult = DialogResult.OK;
                });
                Queues.Field<Button>(list, "_addDefinitionButton").PerformClick();
            }
            var grid = Queues.Field<DataGridView>(list, "_definitionsGridView");
            // The list starts with Shop, Billing is added, and adding Shop again gives no second
            // row, so row 0 is Shop.
            Assert.Equal(2, grid.Rows.Count);
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            Queues.Field<Button>(list, "_removeDefinitionButton").PerformClick();
            dialog.DialogResult = DialogResult.OK;
        });
        add.PerformClick();
        // OK puts exactly the listed endpoints in the tree, so removing Shop from the list removes
        // its node.
        Assert.Equal(new[] { "Billing" }, Texts(Tree().Nodes));
    }

    [Fact]
    public void TheContextMenuExpandsCollapsesAndDeletes()
    {
        var items = Tree().ContextMenuStrip.Items.Cast<ToolStripItem>().ToDictionary(i => i.Text);
        // Delete with nothing selected must neither throw nor remove anything.
        items["Delete"].PerformClick();
        _browser.AddTaskDefinition(Queues.Endpoint("Shop", _input, _error, null));
        _browser.AddTaskDefinition(Queues.Endpoint("Billing", Queues.NewName(), Queues.NewName(), null));
        items["Expand all"].PerformClick();
        // Expand all and collapse all act on every endpoint node.
        Assert.True(Tree().Nodes.Cast<TreeNode>().All(n => n.IsExpanded));
        items["Collapse all"].PerformClick();
        Assert.DoesNotContain(Tree().Nodes.Cast<TreeNode>(), n => n.IsExpanded);
        Tree().SelectedNode = Tree().Nodes[0];
        // Delete removes the selected endpoint and leaves the other.
        items["Delete"].PerformClick();
        Assert.Equal(new[] { "Billing" }, Texts(Tree().Nodes));
    }
}
