/*
 * Each test fills fresh MSMQ queues with raw messages whose label marks a failure from a source
 * queue, points a MessageQueuePanel at one queue, and checks the grid, details, retries and
 * deletes by reading the queues back. The panel's private controls and handlers are reached by
 * reflection, and its refresh leaves the shared hub on dispose.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The queue panel as MainForm joins it: list, read, retry and delete messages.
public class QueueTests : IDisposable
{
    private readonly string _input = Queues.NewName();
    private readonly string _error = Queues.NewName();
    private readonly MessageQueuePanel _panel = new MessageQueuePanel();
    private readonly Form _form;

    public QueueTests()
    {
        _form = Queues.Show(_panel);
    }

    public void Dispose()
    {
        Queues.Detach(_panel, "PeriodicRefresh");
        _form.Dispose();
    }

    private DataGridView Grid()
    {
        return Queues.Field<DataGridView>(_panel, "MessageGridView");
    }

    private string[] Row(int index)
    {
        // The first three cells are type, namespace and source queue, e.g. PlaceOrder,
        // Shop.Messages, input@localhost.
        return Grid().Rows[index].Cells.Cast<DataGridViewCell>().Take(3).Select(c => Convert.ToString(c.Value)).ToArray();
    }

    private void ShowErrorQueue()
    {
        _panel.SetCurrentQueue(ManifestValue.Parse(_error, null, ManifestAttribute.Error));
    }

    private void Click(string button)
    {
        Queues.Field<Button>(_panel, button).PerformClick();
    }

    private void PressDelete()
    {
        // Runs the grid's key handler as a Delete key press would.
        Queues.Call(_panel, "DeleteSelectedMessage", Grid(), new KeyEventArgs(Keys.Delete));
    }

    [Fact]
    public void ListsEveryMessageAndFollowsTheQueueAtEachTick()
    {
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("PlaceOrder"));
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("CancelOrder"));
        ShowErrorQueue();
        Assert.Equal(new[] { "PlaceOrder", "Shop.Messages", _input + "@localhost" }, Row(0));
        Assert.Equal("CancelOrder", Row(1)[0]);

        // Take removes PlaceOrder, the oldest, and the tick then relists the queue, including the
        // message with an empty label.
        Queues.Take(_error);
        Queues.Put(_error, "", Queues.Body("ShipOrder"));
        Queues.Tick(_panel, "PeriodicRefresh");
        Assert.Equal(new[] { "CancelOrder", "ShipOrder" }, Grid().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
    }

    [Fact]
    public void ShowsTheSelectedMessageAndNothingForAnEmptyQueue()
    {
        Queues.Put(_error, "first", Queues.Body("PlaceOrder"));
        Queues.Put(_error, "second", Queues.Body("CancelOrder"));
        ShowErrorQueue();
        var details = Queues.Field<EntryViewer>(_panel, "_MessageDetails").Controls[0];
        Grid().ClearSelection();
        // Selecting a row shows its id, label and body in the details.
        Grid().Rows[1].Selected = true;
        var message = (QueueMessage)Grid().Rows[1].Tag;
        Assert.Contains(message.GetId(), details.Text);
        Assert.Contains("Label: second", details.Text);
        Assert.Contains("<CancelOrder>", details.Text);

        _panel.SetCurrentQueue(ManifestValue.Parse(_input, null, ManifestAttribute.NonError));
        Assert.Equal(0, Grid().Rows.Count);
        // An empty queue clears both the grid and the details.
        Assert.Equal("", details.Text);
    }

    [Fact]
    public void RetriesTheSelectedMessagesToTheirSourceQueueUnchanged()
    {
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("PlaceOrder"));
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("CancelOrder"));
        ShowErrorQueue();
        Grid().ClearSelection();
        Grid().Rows[1].Selected = true;
        Click("ConfirmRetryButton");
        // Only the selected message moves, with its label and body as they were; the other stays
        // in the error queue and in the grid.
        Assert.Equal(new[] { Queues.Failed(_input) + "|" + Queues.Body("CancelOrder") }, Queues.Read(_input));
        Assert.Equal(new[] { Queues.Failed(_input) + "|" + Queues.Body("PlaceOrder") }, Queues.Read(_error));
        Assert.Equal(new[] { "PlaceOrder" }, Grid().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
    }

    [Fact]
    public void RetriesAllAndTimeoutsOnlyWhileShown()
    {
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("PlaceOrder"));
        Queues.Put(_error, Queues.Failed(_input), Queues.Body("TimeoutMessage"));
        Queues.Put(_error, "no source", Queues.Body("CancelOrder"));
        ShowErrorQueue();
        // Three messages give two rows: the timeout stays hidden while the box is unchecked.
        Assert.Equal(2, Grid().Rows.Count);
        Click("MoveToSourceQueueButton");
        // Only PlaceOrder reaches the input queue; the hidden timeout is not moved.
        Assert.Equal(new[] { Queues.Failed(_input) + "|" + Queues.Body("PlaceOrder") }, Queues.Read(_input));

        Queues.Field<CheckBox>(_panel, "ShowTimeoutMessages").Checked = true;
        Assert.Equal(new[] { "TimeoutMessage", "CancelOrder" }, Grid().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray());
        Click("MoveToSourceQueueButton");
        Assert.Equal(new[] { "no source|" + Queues.Body("CancelOrder") }, Queues.Read(_error));
        // With timeouts shown, the same button moves TimeoutMessage too, bringing input to 2,
        // while CancelOrder stays because its label names no source.
        Assert.Equal(2, Queues.Read(_input).Count);
    }

    [Fact]
    public void DeletesAfterConfirmationOnlyAndNeverFromAnAuditQueue()
    {
        var audit = Queues.NewName();
        Queues.Put(audit, "", Queues.Body("PlaceOrder"));
        Queues.Put(_error, "", Queues.Body("PlaceOrder"));
        _panel.SetCurrentQueue(ManifestValue.Parse(audit, null, ManifestAttribute.Audit));
        Queues.Answer("Delete Message", box => box.DialogResult = DialogResult.Cancel);
        // The audit queue asks for no confirmation, so this Cancel answer stays queued and is used
        // by the first press on the error queue below, which therefore deletes nothing.
        PressDelete();
        Assert.Single(Queues.Read(audit));

        ShowErrorQueue();
        PressDelete();
        Assert.Single(Queues.Read(_error));

        Queues.Answer("Delete Message", box => box.DialogResult = DialogResult.OK);
        // Once confirmed with OK, the message leaves both the queue and the grid.
        PressDelete();
        Assert.Empty(Queues.Read(_error));
        Assert.Equal(0, Grid().Rows.Count);
    }

    [Fact]
    public void ShowsWhyAQueueCannotBeRead()
    {
        _panel.SetCurrentQueue(ManifestValue.Parse("error@nosuchhost", null, ManifestAttribute.Error));
        // An unreachable queue disables the panel and shows a label naming it.
        Assert.False(_panel.Enabled);
        var information = Queues.Field<Label>(_panel, "InformationMessageDisplay");
        Assert.True(information.Visible);
        Assert.Contains("error@nosuchhost", information.Text);
    }
}
