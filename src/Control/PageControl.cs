/*
 * A Windows Forms pager bar in which first, previous, next and last buttons, plus a page box with
 * a go button, move a 1-based page index. Each move raises PageIndexChange first and then redraws
 * the bar. Because RefreshControl runs after the event, a handler can set PageCount and
 * RecordCount and the redraw will show the new values.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace RennoNo.Control
{
    [DefaultEvent("PageIndexChange")]
    public class PageControl : UserControl
    {
        #region Delegates

        /// <summary>
        /// Handlers receive only the sender, so they read the new page from PageIndex.
        /// </summary>
        public delegate void PageIndexChangedelegate(object sender);

        #endregion

        private IContainer components;

        private Label labelInfo;
        private Button buttonGo;
        private TextBox textBoxPage;
        private Button buttonLast;
        private Button buttonNext;
        private Button buttonPrevious;
        private Button buttonFirst;
        private int pageCount;
        private int recordCount;

        #region Fields

        private int pageIndex;

        #endregion

        #region Events

        public event PageIndexChangedelegate PageIndexChange;

        #endregion

        public PageControl()
        {
            InitializeComponent();
        }

        #region Properties

        [Browsable(false)]
        public int PageIndex
        {
            get { return pageIndex; }
            set
            {
                // The event fires on every assignment, even when the value is unchanged, but only
                // once the window handle exists, so setting PageIndex during form setup raises
                // nothing.
                pageIndex = value;
                if (IsHandleCreated)
                {
                    var handler = PageIndexChange;
                    if (handler != null)
                    {
                        handler(this);
                    }
                }
            }
        }

        public int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }

        public int RecordCount
        {
            get { return recordCount; }
            set { recordCount = value; }
        }

        #endregion

        #region Event Members

        private void buttonFirst_Click(object sender, EventArgs e)
        {
            PageIndex = 1;
            RefreshControl();
        }


        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            // There is no lower bound check here; this relies on RefreshControl having disabled
            // this button at page 1.
            PageIndex--;
            RefreshControl();
        }


        private void buttonNext_Click(object sender, EventArgs e)
        {
            PageIndex++;
            RefreshControl();
        }


        private void buttonLast_Click(object sender, EventArgs e)
        {
            PageIndex = PageCount;
            RefreshControl();
        }

        /// <summary>
        /// Buttons are enabled by comparing PageIndex with 1 and with PageCount: at page 1 of 1 all
        /// four are disabled, and at page 2 of 5 all four are enabled.
        /// </summary>
        public void RefreshControl()
        {
            if (PageIndex > 1)
            {
                buttonFirst.Enabled = true;
                buttonPrevious.Enabled = true;
            }
            else
            {
                buttonFirst.Enabled = false;
                buttonPrevious.Enabled = false;
            }
            textBoxPage.Text = PageIndex.ToString();
            labelInfo.Text = "第 " + PageIndex + " 页 共 " + PageCount + " 页 " + RecordCount +
                             " 记录";
            if (PageIndex < PageCount)
            {
                buttonLast.Enabled = true;
                buttonNext.Enabled = true;
            }
            else
            {
                buttonLast.Enabled = false;
                buttonNext.Enabled = false;
            }
        }

        private void buttonGo_Click(object sender, EventArgs e)
        {
            int i;
            // Non-numeric input, or a number outside 1..PageCount, leaves PageIndex unchanged and
            // raises no event, but the refresh still rewrites the box; typing 9 with 5 pages puts
            // the current index back.
            if (int.TryParse(textBoxPage.Text, out i) && i > 0 && i <= PageCount)
            {
                PageIndex = i;
            }
            RefreshControl();
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initial label text matches what RefreshControl would write for page 1 of 1 with 1
        /// record.
        /// </summary>
        private void InitializeComponent()
        {
            buttonGo = new Button();
            textBoxPage = new TextBox();
            buttonLast = new Button();
            buttonNext = new Button();
            buttonPrevious = new Button();
            buttonFirst = new Button();
            SuspendLayout();
            buttonGo.Cursor = Cursors.Hand;
            buttonGo.ForeColor = Color.Navy;
            buttonGo.Location = new Point(359, 0);
            buttonGo.Name = "buttonGo";
            buttonGo.Size = new Size(25, 23);
            buttonGo.TabIndex = 19;
            buttonGo.Text = "确定";
            buttonGo.UseVisualStyleBackColor = true;
            buttonGo.Click += buttonGo_Click;
            textBoxPage.ForeColor = Color.Navy;
            textBoxPage.Location = new Point(310, 1);
            textBoxPage.Name = "textBoxPage";
            textBoxPage.Size = new Size(43, 21);
            textBoxPage.TabIndex = 18;
            textBoxPage.Text = "1";
            textBoxPage.TextAlign = HorizontalAlignment.Center;
            buttonLast.Cursor = Cursors.Hand;
            buttonLast.ForeColor = Color.Navy;
            buttonLast.Location = new Point(229, 0);
            buttonLast.Name = "buttonLast";
            buttonLast.Size = new Size(66, 23);
            buttonLast.TabIndex = 17;
            buttonLast.Text = "末页";
            buttonLast.UseVisualStyleBackColor = true;
            buttonLast.Click += buttonLast_Click;
            buttonNext.Cursor = Cursors.Hand;
            buttonNext.ForeColor = Color.Navy;
            buttonNext.Location = new Point(151, 0);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(66, 23);
            buttonNext.TabIndex = 16;
            buttonNext.Text = "下页";
            buttonNext.UseVisualStyleBackColor = true;
            buttonNext.Click += buttonNext_Click;
            buttonPrevious.Cursor = Cursors.Hand;
            buttonPrevious.ForeColor = Color.Navy;
            buttonPrevious.Location = new Point(75, 0);
            buttonPrevious.Name = "buttonPrevious";
            buttonPrevious.Size = new Size(66, 23);
            buttonPrevious.TabIndex = 15;
            buttonPrevious.Text = "上页";
            buttonPrevious.UseVisualStyleBackColor = true;
            buttonPrevious.Click += buttonPrevious_Click;
            buttonFirst.Cursor = Cursors.Hand;
            buttonFirst.ForeColor = Color.Navy;
            buttonFirst.Location = new Point(-1, 0);
            buttonFirst.Name = "buttonFirst";
            buttonFirst.Size = new Size(66, 23);
            buttonFirst.TabIndex = 14;
            buttonFirst.Text = "首页";
            buttonFirst.UseVisualStyleBackColor = true;
            buttonFirst.Click += buttonFirst_Click;
            labelInfo = new Label();
            labelInfo.AutoSize = true;
            labelInfo.ForeColor = Color.Navy;
            labelInfo.Location = new Point(404, 6);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(119, 12);
            labelInfo.TabIndex = 20;
            labelInfo.Text = "第 1 页 共 1 页 1 记录";
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(labelInfo);
            Controls.Add(buttonGo);
            Controls.Add(textBoxPage);
            Controls.Add(buttonLast);
            Controls.Add(buttonNext);
            Controls.Add(buttonPrevious);
            Controls.Add(buttonFirst);
            Name = "PageControl1";
            Size = new Size(554, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
