/*
 * A user control that lists the messages of the current queue in a grid, shows the selected one in
 * a details viewer, and offers retry, move, return and delete actions. SetCurrentQueue stores the
 * queue, sets which buttons show, and calls RefreshView, which rebuilds every row;
 * PeriodicRefresh, registered with BusAccess.Hub in the constructor, instead compares the grid
 * with the queue and only adds or removes the rows that differ. Each row's Tag holds its
 * QueueMessage, and every lookup of rows or selected messages relies on that. The timeout checkbox
 * flag is read by both refresh paths when fetching messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed partial class MessageQueuePanel : UserControl
{
    private ManifestValue _Queue;
    private bool _ShowTimeoutMessages;

    public MessageQueuePanel()
    {
        InitializeComponent();
        BusAccess.Hub.AddHandler(PeriodicRefresh);
        // Starting with no queue disables the control and hides the error-queue buttons until a
        // queue is supplied.
        SetCurrentQueue(null);
    }

    public void SetCurrentQueue(ManifestValue queue)
    {
        _Queue = queue;
        Enabled = _Queue != null && !_Queue.IsInaccessible();
        var isErrorQueue = queue != null && queue.GetQueueType() == ManifestAttribute.Error;
        COL_TimeStamp.Visible = isErrorQueue;
        ConfirmRetryButton.Visible = isErrorQueue;
        MoveToSourceQueueButton.Visible = isErrorQueue;
        // The return button appears only for NonError queues, so at most one of the two button
        // groups shows at a time.
        ReturnMessageToSourceButton.Visible = _Queue != null && queue.GetQueueType() == ManifestAttribute.NonError;
        ShowTimeoutMessages.Visible = isErrorQueue;
        RefreshView();
    }

    private void RefreshView()
    {
        // With no queue the grid keeps whatever rows it had.
        if (_Queue == null)
            return;
        // An inaccessible queue shows its explanation in the label over an empty grid instead of
        // any rows.
        if (_Queue.IsInaccessible())
        {
            MessageGridView.Rows.Clear();
            InformationMessageDisplay.Text = _Queue.GetInaccessibleMessage();
            InformationMessageDisplay.Visible = true;
            return;
        }

        try
        {
            // The details viewer is cleared first so it shows nothing stale if the new list turns
            // out empty.
            InformationMessageDisplay.Visible = false;
            _MessageDetails.ClearEntry();
            MessageGridView.ClearSelection();
            MessageGridView.Rows.Clear();
            var messages = _Queue.GetMessages(_ShowTimeoutMessages);
            foreach (var message in messages)
                AddRow(message);

            if (MessageGridView.Rows.Count != 0)
            {
                // Selecting only row 0 raises SelectionChanged, which puts the first message into
                // the details viewer.
                MessageGridView.ClearSelection();
                MessageGridView.Rows[0].Selected = true;
            }
        }
        catch (Exception e)
        {
            // Any failure from GetMessages or AddRow ends with an empty grid and the exception
            // text in the label.
            MessageGridView.Rows.Clear();
            InformationMessageDisplay.Text = e.Message;
            InformationMessageDisplay.Visible = true;
        }
    }

    private void AddRow(QueueMessage enrichedMessage)
    {
        // Values fill the first three columns by position, leaving the fourth column empty.
        var r = MessageGridView.Rows.Add(enrichedMessage.GetSummary(), enrichedMessage.GetPath(),
            enrichedMessage.ParseQueue());
        // The Tag is what GetRowFromEnrichedMessage and both message-list helpers read back.
        MessageGridView.Rows[r].Tag = enrichedMessage;
    }

    private void PeriodicRefresh()
    {
        // The body runs here only when BusAccess.TryRunOnUiThread returns false for this method.
        if (_Queue == null || BusAccess.TryRunOnUiThread(PeriodicRefresh))
            return;

        try
        {
            var messages = _Queue.GetMessages(_ShowTimeoutMessages);
            var currentMessages = GetAllEnrichedMessages();
            // Except compares by message Id through QueueMessage.Equals, so if the grid holds A
            // and B and the queue returns B and C, the A row is removed, C is appended at the end
            // and the B row stays in place.
            var addedMessages = messages.Except(currentMessages).ToList();
            var removedMessages = currentMessages.Except(messages).ToList();
            foreach (var m in removedMessages)
            {
                var row = GetRowFromEnrichedMessage(m);
                MessageGridView.Rows.Remove(row);
            }
            foreach (var m in addedMessages)
                AddRow(m);
        }
        catch
        {
        }
    }

    private DataGridViewRow GetRowFromEnrichedMessage(QueueMessage enrichedMessage)
    {
        // Returns null when no row's Tag matches the message Id.
        return MessageGridView.Rows.Cast<DataGridViewRow>()
            .FirstOrDefault(r => enrichedMessage.Equals(r.Tag));
    }


    private List<QueueMessage> GetAllEnrichedMessages()
    {
        return
            MessageGridView.Rows.Cast<DataGridViewRow>()
                .Select(r => (QueueMessage)r.Tag)
                .ToList();
    }
    private List<QueueMessage> GetSelectedEnrichedMessages()
    {
        return
            MessageGridView.SelectedRows.Cast<DataGridViewRow>()
                .Select(r => (QueueMessage)r.Tag)
                .ToList();
    }
    private void MessageSelected(object sender, EventArgs e)
    {
        var selectedEnrichedMessages = GetSelectedEnrichedMessages();
        // Nothing selected leaves the details viewer unchanged.
        var messageToDisplay = Collections2.FirstOrNullable(selectedEnrichedMessages);
        if (messageToDisplay == null)
            return;
        _MessageDetails.ShowEntry(messageToDisplay);
    }

    private void ConfirmMessageReturn(object sender, EventArgs e)
    {
        // A full rebuild follows so requeued messages drop out of the grid.
        _Queue.RequeueEnrichedMessages(GetSelectedEnrichedMessages());
        RefreshView();
    }

    private void ConfirmMessageMoveToDestinationQueue(object sender, EventArgs e)
    {
        _Queue.MoveMessageToDestinationQueue(_ShowTimeoutMessages);
        RefreshView();
    }

    private void ReturnMessageToSourceQueue(object sender, EventArgs e)
    {
        // The dialog is modal, and the grid is not refreshed after it closes.
        var returnMessageToSourceForm = new PropertiesDialog();
        returnMessageToSourceForm.SetQueue(_Queue);
        returnMessageToSourceForm.ShowDialog();
    }

    private void DeleteSelectedMessage(object sender, KeyEventArgs e)
    {
        // Only the Delete key acts, and never on an Audit queue.
        if ((e.KeyCode != Keys.Delete)
            || (_Queue == null)
            || (_Queue.GetQueueType() == ManifestAttribute.Audit))
            return;

        var enrichedMessagesToDelete = GetSelectedEnrichedMessages();
        if (enrichedMessagesToDelete.Count == 0)
            return;
        // Three selected rows give "You are about to delete 3 messages"; one gives "this message".
        var message = enrichedMessagesToDelete.Count > 1
                            ? enrichedMessagesToDelete.Count + " messages"
                            : "this message";
        var confirmDelete = MessageBox.Show("You are about to delete " + message, "Delete Message", MessageBoxButtons.OKCancel);
        if (confirmDelete != DialogResult.OK)
            return;
        // Each message is removed from its queue before its row; if RemoveFromQueue throws, the
        // loop stops and the remaining rows stay.
        foreach (var enrichedMessage in enrichedMessagesToDelete)
        {
            var row = GetRowFromEnrichedMessage(enrichedMessage);
            enrichedMessage.RemoveFromQueue();
            MessageGridView.Rows.Remove(row);
        }
    }

    private void ShowTimeoutMessages_Checked(object sender, EventArgs e)
    {
        // Stored so both RefreshView and PeriodicRefresh pass the same flag to GetMessages.
        _ShowTimeoutMessages = ShowTimeoutMessages.Checked;
        RefreshView();
    }
}
