/*
 * Edits one message of a type found in the queue's manifest. The message is shown twice, as a
 * property grid and as XML text. Choosing a type builds a MessageMapper for it, creates an
 * instance, fills null properties, and shows the result in both views. Grid changes reserialize
 * into the text, and text that deserializes replaces the grid's object. SetQueue must be called
 * before Load, and _serializer is set up again for each selected type.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using NServiceBus;
using NServiceBus.MessageInterfaces.MessageMapper.Reflection;
using NServiceBus.Serializers.XML;

public sealed class MessageEditor : UserControl
{
    /// <summary>
    /// Its MessageMapper is replaced on every type change, so serializing and deserializing always
    /// use the current type.
    /// </summary>
    private readonly MessageSerializer _serializer;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ManifestValue _queue;
    private IContainer _components = null;

    public MessageEditor()
    {
        InitializeComponent();
        _serializer = new MessageSerializer();
        // The designer routes PropertyValueChanged and SelectedGridItemChanged to this same
        // handler.
        _messagePropertyGrid.GotFocus +=MessagePropertyGridGotFocus;
    }

    public ManifestValue GetQueue()
    {
        return _queue;
    }

    public void SetQueue(ManifestValue value)
    {
        _queue = value;
    }

    private void MessageEditorControlLoad(object sender, EventArgs e)
    {
        // Without a queue at Load, the combo box stays empty and nothing can be edited.
        if (GetQueue() == null)
        {
            return;
        }
        var messageTypes = GetQueue().GetManifest().FindTypes();
        _messageTypesComboBox.DisplayMember = "FullName";
        _messageTypesComboBox.DataSource = messageTypes;
    }
    
    private void MessageTypesComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
        var type = _messageTypesComboBox.SelectedItem as Type;
        if (type == null)
        {
            return;
        }
        var mapper = new MessageMapper();
        // The mapper knows only this one type, and CreateInstance builds the message through it.
        mapper.Initialize(new[] { type });
        _serializer.MessageMapper = mapper;
        _serializer.InitType(type);
        var messageInstance = mapper.CreateInstance(type);
        InitializeMessageObject(messageInstance);
        _messagePropertyGrid.SelectedObject = messageInstance;
        _messageXmlTextBox.Text = SerializeMessageToString(messageInstance);
    }

    private void InitializeMessageObject(object messageObject)
    {
        // Fills only null, read-write, non-indexed reference properties, recursing into each new
        // object. Strings become empty. For example, a null Address property with a string Street
        // becomes a new Address whose Street is "".
        foreach (var propertyInfo in messageObject.GetType().GetProperties())
        {
            if (propertyInfo.PropertyType.IsValueType)
            {
                continue;
            }
            if (!propertyInfo.CanRead || !propertyInfo.CanWrite
                || propertyInfo.GetIndexParameters().Length > 0)
            {
                continue;
            }
            if (propertyInfo.GetValue(messageObject, null) != null)
            {
                continue;
            }
            object propertyValue = null;
            if (propertyInfo.PropertyType == typeof (string))
            {
                propertyValue = string.Empty;
            }
            else
            {
                try
                {
                    // Types that Activator cannot construct throw, leaving propertyValue null.
                    propertyValue = Activator.CreateInstance(propertyInfo.PropertyType);
                    InitializeMessageObject(propertyValue);
                }
                catch (Exception)
                {
                }
            }
            propertyInfo.SetValue(messageObject, propertyValue, null);
        }
    }

    private string SerializeMessageToString(object message)
    {
        var stream = new MemoryStream();
        // The cast throws if the object does not implement IMessage.
        _serializer.Serialize(new[] { (IMessage)message }, stream);
        // Rewinds before reading. XDocument.Parse and ToString then re-indent the XML.
        stream.Position = 0;
        var reader = new StreamReader(stream);
        return XDocument.Parse(reader.ReadToEnd()).ToString();
    }
    
    private void MessagePropertyGridGotFocus(object sender, EventArgs e)
    {
        var message = _messagePropertyGrid.SelectedObject;
        if (message == null)
        {
            return;
        }
        InitializeMessageObject(message);
        _messagePropertyGrid.Refresh();
        // Assigning Text raises TextChanged, which rebinds the grid to a freshly deserialized
        // copy. The caret is saved and restored around that.
        var cursorPosition = _messageXmlTextBox.SelectionStart;
        _messageXmlTextBox.Text = SerializeMessageToString(message);
        _messageXmlTextBox.SelectionStart = cursorPosition;
    }

    private void MessageXmlTextBoxTextChanged(object sender, EventArgs e)
    {
        // Partial or invalid XML typed mid-edit yields null, and the grid keeps its last valid
        // object.
        var message = DeserializeMessage(_messageXmlTextBox.Text);
        if (message == null)
        {
            return;
        }
        _messagePropertyGrid.SelectedObject = message;
    }

    private IMessage DeserializeMessage(string value)
    {
        try
        {
            var valueStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
            var messages = _serializer.Deserialize(valueStream);
            // Only the first message is used. An empty result throws here and the catch returns
            // null.
            return messages[0];
        }
        catch
        {
            return null; 
        }
    }

    public IMessage GetMessage()
    {
        // Returns a new object on each call, or null when the text is not valid message XML.
        return DeserializeMessage(_messageXmlTextBox.Text);
    }

    #region Component Designer generated code
    
    protected override void Dispose(bool disposing)
    {
        if (disposing && (_components != null))
        {
            _components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid is on top and the XML box below it, in a horizontal split at 161 pixels.
    /// </summary>
    private void InitializeComponent()
    {
        _messageTypesComboBox = new System.Windows.Forms.ComboBox();
        _messageTypeLabel = new System.Windows.Forms.Label();
        _messageXmlTextBox = new System.Windows.Forms.RichTextBox();
        _messagePropertyGrid = new System.Windows.Forms.PropertyGrid();
        _splitContainer = new System.Windows.Forms.SplitContainer();
        ((System.ComponentModel.ISupportInitialize)(_splitContainer)).BeginInit();
        _splitContainer.Panel1.SuspendLayout();
        _splitContainer.Panel2.SuspendLayout();
        _splitContainer.SuspendLayout();
        SuspendLayout();
        // 
        // _messageTypesComboBox
        // 
        _messageTypesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        _messageTypesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        _messageTypesComboBox.FormattingEnabled = true;
        _messageTypesComboBox.Location = new System.Drawing.Point(86, 2);
        _messageTypesComboBox.Name = "_messageTypesComboBox";
        _messageTypesComboBox.Size = new System.Drawing.Size(303, 21);
        _messageTypesComboBox.TabIndex = 0;
        _messageTypesComboBox.SelectedIndexChanged += new System.EventHandler(MessageTypesComboBoxSelectedIndexChanged);
        // 
        // _messageTypeLabel
        // 
        _messageTypeLabel.AutoSize = true;
        _messageTypeLabel.Location = new System.Drawing.Point(3, 5);
        _messageTypeLabel.Name = "_messageTypeLabel";
        _messageTypeLabel.Size = new System.Drawing.Size(77, 13);
        _messageTypeLabel.TabIndex = 1;
        _messageTypeLabel.Text = "Message type";
        // 
        // _messageXmlTextBox
        // 
        _messageXmlTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        _messageXmlTextBox.DetectUrls = false;
        _messageXmlTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
        _messageXmlTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        _messageXmlTextBox.Location = new System.Drawing.Point(0, 0);
        _messageXmlTextBox.Name = "_messageXmlTextBox";
        _messageXmlTextBox.Size = new System.Drawing.Size(383, 158);
        _messageXmlTextBox.TabIndex = 3;
        _messageXmlTextBox.Text = "";
        _messageXmlTextBox.WordWrap = false;
        _messageXmlTextBox.TextChanged += new System.EventHandler(MessageXmlTextBoxTextChanged);
        // 
        // _messagePropertyGrid
        // 
        _messagePropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        _messagePropertyGrid.HelpVisible = false;
        _messagePropertyGrid.Location = new System.Drawing.Point(0, 0);
        _messagePropertyGrid.Name = "_messagePropertyGrid";
        _messagePropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
        _messagePropertyGrid.Size = new System.Drawing.Size(383, 161);
        _messagePropertyGrid.TabIndex = 4;
        _messagePropertyGrid.ToolbarVisible = false;
        _messagePropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(MessagePropertyGridGotFocus);
        _messagePropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(MessagePropertyGridGotFocus);
        // 
        // _splitContainer
        // 
        _splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        _splitContainer.Location = new System.Drawing.Point(6, 29);
        _splitContainer.Name = "_splitContainer";
        _splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // _splitContainer.Panel1
        // 
        _splitContainer.Panel1.Controls.Add(_messagePropertyGrid);
        // 
        // _splitContainer.Panel2
        // 
        _splitContainer.Panel2.Controls.Add(_messageXmlTextBox);
        _splitContainer.Size = new System.Drawing.Size(383, 323);
        _splitContainer.SplitterDistance = 161;
        _splitContainer.TabIndex = 5;
        // 
        // MessageEditor
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(_splitContainer);
        Controls.Add(_messageTypeLabel);
        Controls.Add(_messageTypesComboBox);
        Name = "MessageEditorControl";
        Size = new System.Drawing.Size(395, 356);
        Load += new System.EventHandler(MessageEditorControlLoad);
        _splitContainer.Panel1.ResumeLayout(false);
        _splitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(_splitContainer)).EndInit();
        _splitContainer.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion

    private System.Windows.Forms.ComboBox _messageTypesComboBox;
    private System.Windows.Forms.Label _messageTypeLabel;
    private System.Windows.Forms.RichTextBox _messageXmlTextBox;
    private System.Windows.Forms.PropertyGrid _messagePropertyGrid;
    private System.Windows.Forms.SplitContainer _splitContainer;
}
