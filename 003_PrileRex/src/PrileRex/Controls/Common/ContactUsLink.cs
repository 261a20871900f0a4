using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using PrileRex.Controls.Dialogs.Classic;

namespace PrileRex.Controls.Common
{
	/// <summary>
	/// Shows a localized support sentence in which only the support phrase is a clickable link that
	/// opens the contact dialog.
	/// </summary>
	public class ContactUsLink : UserControl
	{
		#region Fields

		private LinkLabel _ctrLinkLabel;
		private IContainer components = null;

		#endregion

		#region Constructors

		/// <summary>
		///     Default constructor.
		/// </summary>
		public ContactUsLink()
		{
			// Localize must run after InitializeComponent, because it writes to the label that
			// InitializeComponent creates.
			InitializeComponent();
			Localize();
		}

		#endregion

		#region Non-public methods

		/// <summary>
		///     Localizes the user interface.
		/// </summary>
		private void Localize()
		{
			//
			// Link label.
			// 
			_ctrLinkLabel.Text = string.Format(CultureInfo.InvariantCulture, Strings.ContactUsTpl, Strings.OurSupport);

			var supportUsLink = _ctrLinkLabel.Links[0];
			// The link starts where the placeholder sits in the template. With "Write to {0}." the
			// "{" is at index 9, so the link covers OurSupport.Length characters from 9. Any text
			// before the placeholder must have the same length after formatting.
			supportUsLink.Start = Strings.ContactUsTpl.IndexOf("{", StringComparison.Ordinal);
			supportUsLink.Length = Strings.OurSupport.Length;
			supportUsLink.LinkData = Strings.ContactUsTpl;

			//
			// Arabic Right-to-left layout
			//

			if (CultureInfo.CurrentUICulture.Equals(CultureInfo.GetCultureInfo("ar-SA")))
			{
				// Only the exact ar-SA UI culture switches to right-to-left; the child label
				// inherits the setting.
				RightToLeft = RightToLeft.Yes;
			}
		}

		/// <summary>
		///     Support us link label click event handler.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments.</param>
		private void OnSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (var ctrDialog = new ContactUsDialog())
			{
				ctrDialog.ShowDialog(FindForm());
			}
		}

		/// <summary>
		///     Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///     Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			_ctrLinkLabel = new LinkLabel();
			SuspendLayout();
			//
			// _ctrLinkLabel
			//
			_ctrLinkLabel.AutoSize = true;
			_ctrLinkLabel.BackColor = Color.Transparent;
			_ctrLinkLabel.Dock = DockStyle.Left;
			_ctrLinkLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			_ctrLinkLabel.Location = new Point(0, 0);
			_ctrLinkLabel.Margin = new Padding(0);
			_ctrLinkLabel.Name = "_ctrLinkLabel";
			_ctrLinkLabel.Size = new Size(23, 13);
			_ctrLinkLabel.TabIndex = 8;
			_ctrLinkLabel.TabStop = true;
			_ctrLinkLabel.Text = "link";
			_ctrLinkLabel.TextAlign = ContentAlignment.MiddleLeft;
			_ctrLinkLabel.LinkClicked += OnSupport_LinkClicked;
			//
			// ContactUsLink
			//
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Transparent;
			Controls.Add(_ctrLinkLabel);
			Name = "ContactUsLink";
			Size = new Size(269, 16);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
