/*
 * Declares a small set of message types and drives the queue properties dialog's message editor
 * against an endpoint built from them. The editor keeps two views of one message, a property grid
 * and an XML text box, and the first test edits each view and checks the other. It then sends the
 * XML and reads the result back from the input queue. The second test checks that an endpoint with
 * no message types leaves the grid and Send button inert.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NServiceBus;
using Xunit;

namespace Shop.Messages
{
    public class PlaceOrder : IMessage
    {
        public int Quantity { get; set; }
        public string Product { get; set; }
        public Address ShipTo { get; set; }
    }

    public class Address
    {
        public string City { get; set; }
    }

    public abstract class ShopMessage : IMessage
    {
    }

    public class CancelOrder : ShopMessage
    {
        public decimal Refund { get; set; }
    }
}

// Composing a message of one of the endpoint's types and sending it to its input queue.
public class SendTests
{
    [Fact]
    public void ComposesAMessageInTheGridOrAsXmlAndSendsIt()
    {
        var input = Queues.NewName();
        var queue = new PackageManifest(Queues.Endpoint("Shop", input, Queues.NewName(), null)).PrimaryValue();
        BusAccess.Bus = new MsmqBus();
        using (var dialog = new PropertiesDialog())
        {
            dialog.SetQueue(queue);
            dialog.Show();
            // The editor's controls are private fields read by name, so renaming a field in the
            // dialog or editor breaks these tests.
            var editor = Queues.Field<MessageEditor>(dialog, "_messageEditor");
            var types = Queues.Field<ComboBox>(editor, "_messageTypesComboBox");
            // Sorting makes the check independent of list order; the abstract ShopMessage must not
            // be offered as a type.
            Assert.Equal(new[] { "CancelOrder", "PlaceOrder" }, types.Items.Cast<Type>().Select(t => t.Name).OrderBy(n => n));
            types.SelectedItem = types.Items.Cast<Type>().Single(t => t.Name == "PlaceOrder");
            var xml = Queues.Field<RichTextBox>(editor, "_messageXmlTextBox");
            var grid = Queues.Field<PropertyGrid>(editor, "_messagePropertyGrid");
            // Choosing a type fills the XML box with a fresh instance, nested Address included.
            Assert.Contains("<ShipTo>", xml.Text);

            // Setting the property by reflection fires no grid event, so the focus handler is
            // invoked by hand to copy the grid into the XML.
            grid.SelectedObject.GetType().GetProperty("Product").SetValue(grid.SelectedObject, "tea", null);
            Queues.Call(editor, "MessagePropertyGridGotFocus", grid, EventArgs.Empty);
            Assert.Contains("<Product>tea</Product>", xml.Text);

            // The replaced strings are the serialized defaults of a new PlaceOrder: zero quantity
            // and an empty city.
            xml.Text = xml.Text.Replace("<Quantity>0</Quantity>", "<Quantity>4</Quantity>").Replace("<City></City>", "<City>Oslo</City>");
            dynamic message = grid.SelectedObject;
            Assert.Equal(4, message.Quantity);
            Assert.Equal("Oslo", message.ShipTo.City);
            // XML naming no known type must leave the grid holding the same object rather than
            // clearing it.
            xml.Text = "<Messages><Unknown /></Messages>";
            Assert.Same(message, grid.SelectedObject);

            xml.Text = "<Messages><PlaceOrder><Quantity>4</Quantity><ShipTo><City>Oslo</City></ShipTo></PlaceOrder></Messages>";
            Queues.Field<Button>(dialog, "_sendButton").PerformClick();
        }
        // After the dialog closes, exactly one message sits on the input queue, summarized by type
        // name and pathed by namespace.
        var sent = queue.GetMessages(false).Single();
        Assert.Equal("PlaceOrder", sent.GetSummary());
        Assert.Equal("Shop.Messages", sent.GetPath());
        Assert.Equal("Oslo", sent.LoadBodyXml().Root.Element("PlaceOrder").Element("ShipTo").Element("City").Value);
    }

    [Fact]
    public void WithNoMessageTypeTheGridAndSendDoNothing()
    {
        var path = Queues.Endpoint("Handlers", Queues.NewName(), Queues.NewName(), null);
        // The endpoint file is overwritten with the assembly that holds MsmqBus, which the test
        // expects to offer no message type.
        File.Copy(typeof(MsmqBus).Assembly.Location, path, true);
        using (var dialog = new PropertiesDialog())
        {
            dialog.SetQueue(new PackageManifest(path).PrimaryValue());
            dialog.Show();
            var editor = Queues.Field<MessageEditor>(dialog, "_messageEditor");
            Queues.Call(editor, "MessagePropertyGridGotFocus", Queues.Field<PropertyGrid>(editor, "_messagePropertyGrid"), EventArgs.Empty);
            Queues.Field<Button>(dialog, "_sendButton").PerformClick();
            // A None result shows that Send did not close the dialog.
            Assert.Equal(DialogResult.None, dialog.DialogResult);
        }
    }
}
