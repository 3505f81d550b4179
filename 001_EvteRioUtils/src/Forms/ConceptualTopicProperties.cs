/*
 * Lets a user edit a topic's id and title in a modal dialog: the constructor fills both boxes, OK
 * or Cancel closes it, and callers then read TopicId and TopicTitle.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils.Forms
{
    public partial class ConceptualTopicProperties : Form
    {
        public ConceptualTopicProperties(string topicId, string topicTitle)
        {
            InitializeComponent();

            fTextBoxId.Text = topicId;
            fTextBoxTitle.Text = topicTitle;
        }

        public string TopicId
        {
            // Reads the box's current text, not the value passed to the constructor.
            get { return fTextBoxId.Text; }
        }

        public string TopicTitle
        {
            get { return fTextBoxTitle.Text; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            fTextBoxTitle.Focus();
        }

        private void fLinkLabelNewGuid_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Overwrites the typed id with a fresh hyphenated GUID.
            fTextBoxId.Text = Guid.NewGuid().ToString();
        }
    }
}
