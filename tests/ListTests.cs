/*
 * Exercises the declaration list form end to end: each test starts a fresh list with Ui.Start,
 * stores declarations with Ui.Store, opens the query-condition dialog by button or key and answers
 * it inside Ui.Modal, then reads the list's result table and grid. Store builds each code as "CD-"
 * plus the id, which is what Codes returns. Each test ends with the list closed so the next Start
 * begins without a leftover form.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;

public class ListTests
{
    /// <summary>
    /// Uses the current culture's short date pattern, so it compares equal to the text that the
    /// date boxes show.
    /// </summary>
    static string Today
    {
        get { return DateTime.Today.ToShortDateString(); }
    }

    /// <summary>
    /// Ui.Modal&lt;T&gt; fails the test if no condition dialog appears and rethrows what act
    /// throws; the pump afterwards lets the list handle the messages that follow the dialog closing
    /// before the caller inspects it.
    /// </summary>
    static void Query(Form list, Action open, Action<Ft_OutCustomsDeclarationQc> act)
    {
        Ui.Modal(open, act);
        Ui.Pump();
    }

    /// <summary>
    /// Reads the list's result table, not the grid; a null table gives an empty array instead of an
    /// exception, so Assert.Empty can be used.
    /// </summary>
    static string[] Codes(Form list)
    {
        DataTable result = ((Ft_OutCustomsDeclarationList)list).QueryReturnTable;
        return result == null ? new string[0] : result.Rows.Cast<DataRow>().Select(r => r["CustomsDeclarationCode"].ToString()).ToArray();
    }

    [Fact]
    public void QueryShowsTheMatchingDeclarationsAndTheCondition()
    {
        var list = Ui.Start();
        Ui.Store("A1", "C001", Today);
        Ui.Store("A2", "C002", Today);
        // Of two declarations dated today, the customer filter C002 keeps only A2, whose code is
        // CD-A2, and the condition summary must name that customer.
        Query(list, () => Ui.Click(list, "QueryButton"), qc => { Ui.Type(qc, "CustomerID", "C002"); Ui.ClickButton(qc, "确定"); });
        Assert.Equal(new[] { "CD-A2" }, Codes(list));
        Assert.Equal(1, Ui.Grid(list).Rows.Count);
        Assert.Contains("客户：C002", Ui.Text(list, "QueryCondition"));
        list.Close();
    }

    [Fact]
    public void CtrlFOpensTheConditionAndDefaultRestoresTheInputs()
    {
        var list = Ui.Start();
        // The 默认 button must undo typed values: the code box goes back to empty and the upper bill
        // date goes back to today, not to the 2000 date typed just before.
        Query(list, () => Ui.Key(list, "ctrl+f"), qc =>
        {
            Ui.Type(qc, "CustomsDeclarationCode", "X");
            Ui.Type(qc, "BillDateTo", "1/1/2000");
            Ui.ClickButton(qc, "默认");
            Assert.Equal("", Ui.Text(qc, "CustomsDeclarationCode"));
            Assert.Equal(Today, Ui.Text(qc, "BillDateTo"));
        });
        list.Close();
    }

    [Fact]
    public void ClosingTheConditionWithoutOkKeepsThePreviousResult()
    {
        var list = Ui.Start();
        Ui.Store("A1", "C001", Today);
        Query(list, () => Ui.Click(list, "QueryButton"), qc => Ui.ClickButton(qc, "确定"));
        // Closing the dialog without confirming must keep the earlier result (CD-A1) and the
        // earlier condition text.
        Query(list, () => Ui.Click(list, "QueryButton"), qc => { Ui.Type(qc, "CustomerID", "none"); qc.Close(); });
        Assert.Equal(new[] { "CD-A1" }, Codes(list));
        Assert.DoesNotContain("none", Ui.Text(list, "QueryCondition"));
        list.Close();
    }

    [Fact]
    public void RefreshRunsTheLastConditionAgain()
    {
        var list = Ui.Start();
        // With no earlier query, a refresh yields nothing. After a query from 1/1/2026, a refresh
        // picks up rows stored later; A0, dated 12/31/2025, falls before that bound, so only CD-A1
        // returns.
        Ui.Click(list, "RefreshButton");
        Assert.Empty(Codes(list));
        Query(list, () => Ui.Click(list, "QueryButton"), qc => { Ui.Type(qc, "BillDateFrom", "1/1/2026"); Ui.ClickButton(qc, "确定"); });
        Ui.Store("A1", "C001", Today);
        Ui.Store("A0", "C001", "12/31/2025");
        Ui.Click(list, "RefreshButton");
        Assert.Equal(new[] { "CD-A1" }, Codes(list));
        list.Close();
    }

    [Fact]
    public void AConditionThatMatchesNothingGivesAnEmptyList()
    {
        var list = Ui.Start();
        Ui.Store("A1", "C001", Today);
        Query(list, () => Ui.Click(list, "QueryButton"), qc => { Ui.Type(qc, "CustomsDeclarationCode", "nothing"); Ui.ClickButton(qc, "确定"); });
        Assert.Empty(Codes(list));
        Assert.Equal(0, Ui.Grid(list).Rows.Count);
        list.Close();
    }

    [Fact]
    public void HelpForwardsAKeystrokeAndExitCloses()
    {
        var list = Ui.Start();
        // The list is expected to stay open after Escape. The handler is attached only after that
        // key, so only the keystroke that Help forwards is counted, and the 300 ms pump gives it
        // time to arrive.
        Ui.Key(list, "Escape");
        int keys = 0;
        list.KeyDown += delegate { keys++; };
        Ui.Click(list, "SysHelpButton");
        Ui.Pump(300);
        Assert.Equal(1, keys);
        Ui.Click(list, "ExitButton");
        Assert.True(list.IsDisposed);
    }
}
