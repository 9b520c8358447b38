/*
 * Tests the check and finish workflow of the declaration edit form and the rights checks on it.
 * Lists come from EditTests.QueriedList, optionally for a named user, and EditTests.Browse opens a
 * row in the edit form; the tests then click toolbar buttons and read field text and button
 * states. Enabled returns the states of the check, abandon-check, finish and unfinish buttons in
 * that order. Each expected array therefore reads as that sequence while a declaration moves from
 * unchecked to checked to finished and back.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.Common;

public class StateTests
{
    static bool[] Enabled(Form edit)
    {
        return new[] { "CheckButton", "AbandonCheckButton", "FinishButton", "UnFinishButton" }.Select(b => Ui.Button(edit, b).Enabled).ToArray();
    }

    [Fact]
    public void CheckSetsTheCheckerAndAbandonCheckClearsIt()
    {
        var list = EditTests.QueriedList();
        EditTests.Browse(list, 0, edit =>
        {
            // After the check, the checker fields come from the admin user and only abandon-check
            // and finish are enabled, while F3 editing and deletion are refused with messages.
            // Abandoning the check clears the checker, and Update then puts the form into state 1.
            Ui.Click(edit, "CheckButton");
            Assert.Equal("admin", Ui.Text(edit, "Checker"));
            Assert.Equal("管理员", Ui.Text(edit, "CheckerName"));
            Assert.NotEqual("", Ui.Text(edit, "CheckDate"));
            Assert.Equal(new[] { false, true, true, false }, Enabled(edit));
            Assert.Equal("当前单据已审核,不能修改！", Ui.Message(() => Ui.Key(edit, "F3")));
            Assert.Equal("当前单据已审核,不能删除！", Ui.Message(() => Ui.Click(edit, "DelButton")));
            Ui.Click(edit, "AbandonCheckButton");
            Assert.Equal("", Ui.Text(edit, "Checker"));
            Assert.Equal(new[] { true, false, false, false }, Enabled(edit));
            Ui.Click(edit, "UpdateButton");
            Assert.Equal(1, edit.OperationState);
        });
        list.Close();
    }

    [Fact]
    public void FinishRecordsTheFinisherAndTheCustomsNumberAndUnFinishClearsThem()
    {
        var list = EditTests.QueriedList();
        EditTests.Browse(list, 0, edit =>
        {
            // Finish needs a checked declaration. The dialog fills in the declaration id, the
            // finisher name and today's date, and it stays open with a message while the customs
            // number is empty.
            Ui.Click(edit, "CheckButton");
            Ui.Modal<Ft_OutCustomsDeclarationFinish>(() => Ui.Click(edit, "FinishButton"), finish =>
            {
                Assert.Equal("A1", Ui.Text(finish, "CustomsDeclarationMainID"));
                Assert.Equal("管理员", Ui.Text(finish, "FinisherName"));
                Assert.Equal(DateTime.Today.ToShortDateString(), Ui.Text(finish, "FinishDate"));
                Assert.Equal("海关编号不能为空！", Ui.Message(() => Ui.ClickButton(finish, "确定")));
                Assert.True(finish.Visible);
                Ui.Type(finish, "CustomsNumber", "530120261234");
                Ui.Type(finish, "FtDate", "12/20/2026");
                Ui.ClickButton(finish, "确定");
            });
            // Once the declaration is finished, only unfinish stays enabled; unfinishing clears
            // the finisher fields and brings the buttons back to the checked pattern.
            Assert.Equal("admin", Ui.Text(edit, "Finisher"));
            Assert.Equal("530120261234", Ui.Text(edit, "CustomsNumber"));
            Assert.Equal("12/20/2026", Ui.Text(edit, "FtDate"));
            Assert.Equal(new[] { false, false, false, true }, Enabled(edit));
            Ui.Click(edit, "UnFinishButton");
            Assert.Equal("", Ui.Text(edit, "Finisher"));
            Assert.Equal("", Ui.Text(edit, "FinisherName"));
            Assert.Equal(new[] { false, true, true, false }, Enabled(edit));
        });
        list.Close();
    }

    [Fact]
    public void AUserWithoutTheEditRightIsToldAndNothingOpens()
    {
        // viewer is refused both Add and ctrl+c on the list, and finding a single open form shows
        // that no edit form opened. In the edit form each change action gives a message, and the
        // form stays in state 2, showing A1.
        var list = EditTests.QueriedList("viewer");
        Assert.Equal("您没有此项操作的权限！", Ui.Message(() => Ui.Click(list, "AddButton")));
        Assert.Equal("您没有此项操作的权限！", Ui.Message(() => Ui.Key(list, "ctrl+c")));
        Assert.Single(Application.OpenForms.Cast<Form>());
        EditTests.Browse(list, 0, edit =>
        {
            Assert.NotNull(Ui.Message(() => Ui.Click(edit, "AddButton")));
            Assert.NotNull(Ui.Message(() => Ui.Key(edit, "F3")));
            Assert.NotNull(Ui.Message(() => Ui.Click(edit, "DelButton")));
            Assert.Equal(2, edit.OperationState);
            Assert.Equal("A1", Ui.Text(edit, "CustomsDeclarationMainID"));
        });
        list.Close();
    }

    [Fact]
    public void AUserWithoutTheCheckOrFinishRightIsToldAndNothingChanges()
    {
        // clerk is refused the check, which leaves the checker empty, but can still use Update. A2
        // is then checked as admin directly through the data layer so that its Finish button is
        // enabled; the refusal that follows must therefore come from the rights check, not from a
        // disabled button.
        var list = EditTests.QueriedList("clerk");
        EditTests.Browse(list, 0, edit =>
        {
            Assert.Equal("您没有此项操作的权限！", Ui.Message(() => Ui.Click(edit, "CheckButton")));
            Assert.Equal("", Ui.Text(edit, "Checker"));
            Ui.Click(edit, "UpdateButton");
            Assert.Equal(1, edit.OperationState);
        });
        DataSet result;
        Assert.True(AccessDataSet.Execute("Ft_OutCustomsDeclaration_Check", out result, AccessDataSet.CreatConditionTable("CustomsDeclarationMainID", "A2", "Checker", "admin")));
        EditTests.Browse(list, 1, edit =>
        {
            Assert.True(Ui.Button(edit, "FinishButton").Enabled);
            Assert.Equal("您没有此项操作的权限！", Ui.Message(() => Ui.Click(edit, "FinishButton")));
            Assert.Equal("", Ui.Text(edit, "Finisher"));
        });
        list.Close();
    }

    [Fact]
    public void OpenedFromAnotherJobItShowsTheDeclarationWithOnlyHelpAndExit()
    {
        var list = EditTests.QueriedList();
        // With QueryState 1 and a condition naming A2, the form loads that declaration and hides
        // every toolbar button except help and exit, which are identified by their tags.
        var edit = new Ft_OutCustomsDeclarationEdit();
        edit.QueryCondition = AccessDataSet.CreatConditionTable("CustomsDeclarationMainID", "A2");
        edit.QueryState = 1;
        Ui.Modal<Ft_OutCustomsDeclarationEdit>(() => edit.ShowDialog(), shown =>
        {
            Assert.Equal("C002", Ui.Text(shown, "CustomerID"));
            ToolBar bar = shown.Controls.OfType<ToolBar>().Single();
            Assert.Equal(new[] { "SysHelpButton", "ExitButton" }, bar.Buttons.Cast<ToolBarButton>().Where(b => b.Visible).Select(b => b.Tag));
        });
        list.Close();
    }
}
