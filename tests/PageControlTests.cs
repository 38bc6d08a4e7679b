/*
 * Checks the pager by clicking its buttons on a shown form: three pages, twenty-five records,
 * starting on page 1. Each click should move the page, refresh the caption and page box, and
 * enable only the buttons that can still move. Every real move raises PageIndexChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RennoNo.Control;
using Xunit;

namespace RennoNo.Tests
{
    public class PageControlTests
    {
        [Fact]
        public void ButtonsMoveThePageAndGoIgnoresPagesOutOfRange()
        {
            using (Form form = new Form())
            {
                PageControl pager = new PageControl { PageCount = 3, RecordCount = 25 };
                form.Controls.Add(pager);
                form.Show();
                // The start page is set and refreshed before the handler is attached, so it
                // records no event.
                pager.PageIndex = 1;
                pager.RefreshControl();
                List<int> raised = new List<int>();
                pager.PageIndexChange += sender => raised.Add(((PageControl)sender).PageIndex);
                System.Windows.Forms.Control Find(string name) => pager.Controls.Find(name, false)[0];
                void Click(string name) => ((Button)Find(name)).PerformClick();

                Assert.Equal(new[] { "首页", "上页", "下页", "末页" }, new[] { "buttonFirst", "buttonPrevious", "buttonNext", "buttonLast" }.Select(name => Find(name).Text));
                Click("buttonNext");
                // Caption format: current page, page count, then record count.
                Assert.Equal("第 2 页 共 3 页 25 记录", Find("labelInfo").Text);
                Assert.Equal("2", Find("textBoxPage").Text);
                Click("buttonLast");
                Assert.False(Find("buttonNext").Enabled || Find("buttonLast").Enabled);
                Assert.True(Find("buttonFirst").Enabled && Find("buttonPrevious").Enabled);
                Click("buttonPrevious");
                Click("buttonFirst");
                Assert.False(Find("buttonFirst").Enabled || Find("buttonPrevious").Enabled);
                Assert.True(Find("buttonNext").Enabled && Find("buttonLast").Enabled);
                // Only 3 is a valid page. abc is not a number, while 0 and 4 are out of range for
                // three pages, so these raise nothing and the page stays 3.
                foreach (string typed in new[] { "3", "abc", "0", "4" })
                {
                    Find("textBoxPage").Text = typed;
                    Click("buttonGo");
                }
                Assert.Equal(3, pager.PageIndex);
                // After the rejected 4 the box shows the current page again.
                Assert.Equal("3", Find("textBoxPage").Text);
                // Events in order: next 2, last 3, previous 2, first 1, go 3.
                Assert.Equal(new[] { 2, 3, 2, 1, 3 }, raised);
            }
        }
    }
}
