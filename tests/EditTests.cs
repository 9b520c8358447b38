using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

public class EditTests
{
    static readonly string Today = DateTime.Today.ToShortDateString();

    /// <summary>The list after a query of every declaration.</summary>
    public static Ft_OutCustomsDeclarationList QueriedList(string user = "admin")
    {
        var list = Ui.Start(user);
        // Stored declarations draw no bill number, so the first number taken later in a test is
        // still 000001, as the copy test expects.
        Ui.Store("A1", "C001", Today, 1m);
        Ui.Store("A2", "C002", Today, 2m, 3m);
        Ui.Store("A3", "C003", Today, 4m);
        Ui.Modal<Ft_OutCustomsDeclarationQc>(() => Ui.Click(list, "QueryButton"), qc => Ui.ClickButton(qc, "确定"));
        return list;
    }

    public static void Browse(Form list, int row, Action<Ft_OutCustomsDeclarationEdit> act)
    {
        Ui.Modal(() => Ui.DoubleClick(list, row), act);
    }

    static void Enter(Form edit, int row, string product, decimal quantity, decimal price)
    {
        Ui.Edit(edit, row, "ProductCode", product);
        Ui.Edit(edit, row, "Quantity", quantity);
        Ui.Edit(edit, row, "TaxUnitPrice", price);
    }

    [Fact]
    public void AddOpensANewDeclarationWithItsOwnIdAndCode()
    {
        var list = Ui.Start();
        string first = null;
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Click(list, "AddButton"), edit =>
        {
            Assert.Equal(DataEditOperationType.Builder, edit.OperationState);
            first = Ui.Text(edit, "CustomsDeclarationMainID");
            // The ID ends in a six-digit sequence number and the code in a four-digit one. Both
            // start at 1 because nothing was drawn before.
            Assert.Equal("016231000001", first);
            Assert.Equal(DateTime.Today.ToString("yyMM") + "010001", Ui.Text(edit, "CustomsDeclarationCode"));
            Assert.True(Ui.Button(edit, "SaveButton").Enabled);
            Assert.False(Ui.Button(edit, "AddButton").Enabled);
        });
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Key(list, "F5"), edit =>
        {
            // F5 draws 000002 and the add after quitting draws 000003, so quitting does not give
            // back the number it took.
            Assert.Equal("016231000002", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Click(edit, "QuitButton");
            Ui.Key(edit, "F5");
            Assert.Equal(DataEditOperationType.Builder, edit.OperationState);
            Assert.Equal("016231000003", Ui.Text(edit, "CustomsDeclarationMainID"));
        });
        list.Close();
    }

    [Fact]
    public void SaveStoresTheHeaderAndTheLinesWithTheirAmounts()
    {
        var list = Ui.Start();
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Click(list, "AddButton"), edit =>
        {
            Ui.Type(edit, "CustomerID", "C009");
            Enter(edit, 0, "P1", 1m, 2.345m);
            Ui.Edit(edit, 0, "AccRate", 2m);
            Ui.Edit(edit, 0, "ForeignCurrCode", "USD");
            Enter(edit, 1, "P2", 2m, 0.5m);
            GridInput lines = Ui.Lines(edit);
            // 1 × 2.345 gives 2.35, so a midpoint rounds up, not to even (which would give 2.34).
            // At rate 2 the second amount is 4.70. The grid is read at rows 1 and 2 for the rows
            // entered at 0 and 1.
            Assert.Equal(2.35m, lines[1, "WholeMoney"]);
            Assert.Equal(4.70m, lines[1, "WholeMoneyCap"]);
            Assert.Equal(1.00m, lines[2, "WholeMoney"]);
            // The second line has no rate, so its second amount stays null while its amount is 2 ×
            // 0.5 = 1.00.
            Assert.Null(lines[2, "WholeMoneyCap"]);
            // The column header carries the total of the amounts: 2.35 + 1.00 = 3.35.
            Assert.Equal("金额 3.35", lines.Columns["WholeMoney"].HeaderText);
            Ui.Key(edit, "F6");
            Assert.Equal(DataEditOperationType.Modify, edit.OperationState);
        });
        Ui.Modal<Ft_OutCustomsDeclarationQc>(() => Ui.Click(list, "QueryButton"), qc => Ui.ClickButton(qc, "确定"));
        Assert.Equal("C009", list.QueryReturnTable.Rows[0]["CustomerID"]);
        Browse(list, 0, edit => Assert.Equal(2, Ui.Lines(edit).GridDataSource.Rows.Count));
        list.Close();
    }

    [Fact]
    public void SaveRefusesAMissingRequiredValue()
    {
        var list = Ui.Start();
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Click(list, "AddButton"), edit =>
        {
            // Each refused save leaves the form in Builder, as the last assert checks.
            Assert.Equal("客户不能为空！", Ui.Message(() => Ui.Click(edit, "SaveButton")));
            Ui.Type(edit, "CustomerID", "C009");
            Ui.Edit(edit, 0, "ProductCode", "P1");
            Assert.Equal("第1行的数量不能为空！", Ui.Message(() => Ui.Key(edit, "F6")));
            Ui.Type(edit, "BillDate", "someday");
            Ui.Edit(edit, 0, "Quantity", 1m);
            Ui.Edit(edit, 0, "TaxUnitPrice", 1m);
            // With the line complete, the invalid date is the only fault left.
            Assert.Equal("单据日期不是有效的日期！", Ui.Message(() => Ui.Click(edit, "SaveButton")));
            Assert.Equal(DataEditOperationType.Builder, edit.OperationState);
        });
        list.Close();
    }

    [Fact]
    public void BrowseModifySaveAndQuit()
    {
        var list = QueriedList();
        Browse(list, 1, edit =>
        {
            Assert.Equal("C002", Ui.Text(edit, "CustomerID"));
            Assert.Equal(2, Ui.Lines(edit).GridDataSource.Rows.Count);
            Ui.Key(edit, "F3");
            // F3 moves the form to state 1. Quitting then drops the typed customer and shows the
            // stored C002 again.
            Assert.Equal(1, edit.OperationState);
            Ui.Type(edit, "CustomerID", "changed");
            Ui.Click(edit, "QuitButton");
            Assert.Equal("C002", Ui.Text(edit, "CustomerID"));
            // UpdateButton enters the same editing as F3. The saved C020 is what the second browse
            // reads back.
            Ui.Click(edit, "UpdateButton");
            Ui.Type(edit, "CustomerID", "C020");
            Ui.Click(edit, "SaveButton");
            Assert.Equal(DataEditOperationType.Modify, edit.OperationState);
        });
        Browse(list, 1, edit => Assert.Equal("C020", Ui.Text(edit, "CustomerID")));
        list.Close();
    }

    [Fact]
    public void ModifyAndDeleteOnAnEmptyFormSayThereIsNoDeclaration()
    {
        var list = Ui.Start();
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Click(list, "AddButton"), edit =>
        {
            // Quitting a new declaration leaves the form empty in Modify, so update and delete
            // have nothing to act on.
            Ui.Click(edit, "QuitButton");
            Assert.Equal("当前无可操作的单据！", Ui.Message(() => Ui.Click(edit, "UpdateButton")));
            Assert.Equal("当前无可操作的单据！", Ui.Message(() => Ui.Click(edit, "DelButton")));
            Assert.Equal(DataEditOperationType.Modify, edit.OperationState);
        });
        list.Close();
    }

    [Fact]
    public void CopyOpensANewDeclarationFilledFromTheSelectedOne()
    {
        var list = QueriedList();
        // Checking A2 first shows that a copy does not carry the checker.
        Browse(list, 1, edit => Ui.Click(edit, "CheckButton"));
        // The current cell on row 1 picks A2 as the declaration that ctrl+c copies.
        Ui.Grid(list).CurrentCell = Ui.Grid(list)[0, 1];
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => Ui.Key(list, "ctrl+c"), edit =>
        {
            Assert.Equal(DataEditOperationType.Builder, edit.OperationState);
            Assert.Equal("016231000001", Ui.Text(edit, "CustomsDeclarationMainID"));
            Assert.Equal("C002", Ui.Text(edit, "CustomerID"));
            Assert.Equal("", Ui.Text(edit, "Checker"));
            Assert.Equal(2, Ui.Lines(edit).GridDataSource.Rows.Count);
            Ui.Click(edit, "SaveButton");
            Assert.Equal(DataEditOperationType.Modify, edit.OperationState);
        });
        Ui.Click(list, "RefreshButton");
        // The saved copy is listed after the three stored ones. Row 1 is still A2, whose check
        // stays.
        Assert.Equal(new[] { "A1", "A2", "A3", "016231000001" }, list.QueryReturnTable.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
        Browse(list, 1, edit => Assert.Equal("admin", Ui.Text(edit, "Checker")));
        list.Close();
    }

    [Fact]
    public void DeleteAsksFirstThenShowsANeighbour()
    {
        var list = QueriedList();
        Browse(list, 2, edit =>
        {
            // Answering No keeps A3. Yes removes it and moves to A2, the neighbour before the
            // last.
            Assert.Equal("是否删除当前单据？", Ui.Message(() => Ui.Click(edit, "DelButton"), "No"));
            Assert.Equal("A3", Ui.Text(edit, "CustomsDeclarationMainID"));
            Assert.NotNull(Ui.Message(() => Ui.Click(edit, "DelButton"), "Yes"));
            Assert.Equal("A2", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Message(() => Ui.Click(edit, "DelButton"), "Yes");
            Ui.Message(() => Ui.Click(edit, "DelButton"), "Yes");
            // After the last delete the form is empty, and the list result is empty both before
            // and after a refresh.
            Assert.Equal("", Ui.Text(edit, "CustomsDeclarationMainID"));
            Assert.Equal(0, Ui.Lines(edit).GridDataSource.Rows.Count);
        });
        Assert.Equal(0, list.QueryReturnTable.Rows.Count);
        Ui.Click(list, "RefreshButton");
        Assert.Equal(0, list.QueryReturnTable.Rows.Count);
        list.Close();
    }

    [Fact]
    public void FirstPreviousNextAndLastWalkTheResults()
    {
        var list = QueriedList();
        Browse(list, 0, edit =>
        {
            Ui.Click(edit, "DownRowButton");
            Assert.Equal("A2", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Key(edit, "ctrl+End");
            Assert.Equal("A3", Ui.Text(edit, "CustomsDeclarationMainID"));
            // ctrl+Next on the last declaration and TopRowButton on the first leave the form where
            // it is.
            Ui.Key(edit, "ctrl+Next");
            Assert.Equal("A3", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Key(edit, "ctrl+Prior");
            Assert.Equal("A2", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Key(edit, "ctrl+Home");
            Assert.Equal("A1", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Click(edit, "TopRowButton");
            Assert.Equal("A1", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Click(edit, "EndRowButton");
            Assert.Equal("A3", Ui.Text(edit, "CustomsDeclarationMainID"));
            Ui.Click(edit, "HeadRowButton");
            // A2 holds two lines and A1 one, so a count of 1 shows the form is not on A2.
            Assert.Equal(1, Ui.Lines(edit).GridDataSource.Rows.Count);
        });
        list.Close();
    }

    [Fact]
    public void HelpForwardsAKeystrokeAndExitCloses()
    {
        var list = QueriedList();
        Browse(list, 0, edit =>
        {
            // Escape is pressed before the handler is attached, so only the keystroke that help
            // forwards is counted.
            Ui.Key(edit, "Escape");
            int keys = 0;
            edit.KeyDown += delegate { keys++; };
            Ui.Click(edit, "SysHelpButton");
            // The forwarded key arrives through the message loop, so it is pumped before counting.
            Ui.Pump(300);
            Assert.Equal(1, keys);
            Ui.Click(edit, "ExitButton");
            // Exit only hides the edit form. The list test checks disposal instead.
            Assert.False(edit.Visible);
        });
        list.Close();
    }
}
