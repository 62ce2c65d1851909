/*
 * Checks that endpoints added in one main window come back in the next. A fresh XDG_CONFIG_HOME
 * keeps saved settings apart from other runs. Selecting a node in the restored tree shows its
 * queue in the panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The main window: the tree joined to the queue panel, and the endpoints kept from one run to the next.
public class StartTests
{
    [Fact]
    public void TheEndpointsInTheTreeAtCloseAreThereAtTheNextStart()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), Queues.NewName()));
        var error = Queues.NewName();
        var path = Queues.Endpoint("Shop", Queues.NewName(), error, null);
        using (var first = new MainForm())
        {
            first.Show();
            Queues.Field<MessageBrowser>(first, "_messageBrowser").AddTaskDefinition(path);
            first.Close();
        }
        using (var next = new MainForm())
        {
            next.Show();
            var browser = Queues.Field<MessageBrowser>(next, "_messageBrowser");
            Assert.Equal(new[] { path }, browser.GetTaskDefinitions().Select(m => m.FilePath()));
            var tree = Queues.Field<TreeView>(browser, "_messagesTreeView");
            // The assertion below expects the endpoint's second child node to stand for its error
            // queue.
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            var panel = Queues.Field<MessageQueuePanel>(next, "_messageQueuePanel");
            Assert.Equal(error + "@localhost", Queues.Field<ManifestValue>(panel, "_Queue").ToString());
            next.Close();
        }
    }
}
