/*
 * Tests the quote button of the declaration edit form, which fills a new declaration from source
 * lines chosen in a lookup dialog. Add opens the edit form from the list's Add button inside
 * Ui.Modal, and each test nests a second Ui.Modal for the lookup, so the lookup is answered while
 * the edit form is still shown. Menu reaches the entries of the button's drop-down menu: as the
 * tests use it, index 0 opens the work-order lookup and index 1 opens the approval-document
 * lookup.
 */
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.Common;

public class QuoteTests
{
    static void Add(Form list, System.Action<Ft_OutCustomsDeclarationEdit> act)
    {
        Ui.Modal(() => Ui.Click(list, "AddButton"), act);
    }

    static MenuItem Menu(Form edit, int index)
    {
        return Ui.Button(edit, "QuoteButton").DropDownMenu.MenuItems[index];
    }

    [Fact]
    public void QuotingAWorkOrderLineFillsTheLinesAndTheHeader()
    {
        var list = Ui.Start();
        Add(list, edit =>
        {
            // Clicking the button itself, not a menu entry, opens the work-order lookup. Searching
            // WO2612001 returns two lines; row 1 is picked by double-click, and once it is
            // confirmed the header takes customer C001 and bill type 2.
            Ui.Modal<Ft_OutCustomsDeclarationDsc>(() => Ui.Click(edit, "QuoteButton"), dsc =>
            {
                Ui.Type(dsc, "SourceCode", "WO2612001");
                Ui.ClickButton(dsc, "查询");
                Assert.Equal(2, Ui.Grid(dsc).Rows.Count);
                Ui.DoubleClick(dsc, 1);
                Ui.ClickButton(dsc, "确定");
            });
            Assert.Equal("C001", Ui.Text(edit, "CustomerID"));
            Assert.Equal("2", Ui.Text(edit, "BillType"));
            Assert.Equal("P-200", Ui.Lines(edit).GridDataSource.Rows[0]["ProductCode"]);
            // Saving a new declaration moves the form to Modify. The list is then queried with
            // default conditions so that row 0 can be reopened, which checks that the source code
            // and the amount 800 were stored with the line.
            Ui.Click(edit, "SaveButton");
            Assert.Equal(DataEditOperationType.Modify, edit.OperationState);
        });
        Ui.Modal<Ft_OutCustomsDeclarationQc>(() => Ui.Click(list, "QueryButton"), qc => Ui.ClickButton(qc, "确定"));
        EditTests.Browse(list, 0, edit =>
        {
            Assert.Equal("2", Ui.Text(edit, "BillType"));
            Assert.Equal("WO2612001", Ui.Lines(edit).GridDataSource.Rows[0]["SourceCode"]);
            Assert.Equal(800m, Ui.Lines(edit).GridDataSource.Rows[0]["WholeMoney"]);
        });
        list.Close();
    }

    [Fact]
    public void TheWorkOrderLookupTakesExactlyOneLineAndCancelChangesNothing()
    {
        var list = Ui.Start();
        Add(list, edit =>
        {
            Ui.Modal<Ft_OutCustomsDeclarationDsc>(() => Menu(edit, 0).PerformClick(), dsc =>
            {
                // Confirming with nothing selected, and then with every row selected, must each
                // give a message and keep the dialog open. After cancelling, SelectData stays null
                // and the edit form keeps bill type 1 with no lines.
                Assert.Equal("请选定一条作业单分录！", Ui.Message(() => Ui.ClickButton(dsc, "确定")));
                Ui.ClickButton(dsc, "查询");
                Ui.ClickButton(dsc, "全选");
                Assert.Equal("只能选定一条作业单分录！", Ui.Message(() => Ui.ClickButton(dsc, "确定")));
                Assert.True(dsc.Visible);
                Ui.ClickButton(dsc, "全清");
                Ui.DoubleClick(dsc, 0);
                Ui.ClickButton(dsc, "取消");
                Assert.Null(dsc.SelectData);
            });
            Assert.Equal("1", Ui.Text(edit, "BillType"));
            Assert.Equal(0, Ui.Lines(edit).GridDataSource.Rows.Count);
        });
        list.Close();
    }

    [Fact]
    public void QuotingApprovalDocumentLinesFillsTheLines()
    {
        var list = Ui.Start();
        Add(list, edit =>
        {
            // The quote button must be a drop-down for Menu to work. Unlike the work-order lookup,
            // this lookup accepts every line of GF2612001; it sets bill type 3, customer C002 and
            // two lines, and their total of 2850.00 appears in the amount column header.
            Assert.Equal(ToolBarButtonStyle.DropDownButton, Ui.Button(edit, "QuoteButton").Style);
            Ui.Modal<Ft_OutCustomsCarryInfoDsc>(() => Menu(edit, 1).PerformClick(), dsc =>
            {
                Assert.Equal("请选定一条批文分录！", Ui.Message(() => Ui.ClickButton(dsc, "确定")));
                Ui.Type(dsc, "SourceCode", "GF2612001");
                Ui.ClickButton(dsc, "查询");
                Ui.ClickButton(dsc, "全选");
                Ui.ClickButton(dsc, "确定");
            });
            Assert.Equal("3", Ui.Text(edit, "BillType"));
            Assert.Equal("C002", Ui.Text(edit, "CustomerID"));
            Assert.Equal(2, Ui.Lines(edit).GridDataSource.Rows.Count);
            Assert.Equal("金额 2850.00", Ui.Lines(edit).Columns["WholeMoney"].HeaderText);
        });
        list.Close();
    }
}
