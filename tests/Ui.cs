using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Client.Ft;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program's forms as a user does: toolbar clicks, keystrokes sent through xdotool to
/// the Xvfb display, and modal dialogs answered from a timer while they are shown.
/// </summary>
static class Ui
{
    /// <summary>The program's start, as the user, on a fresh copy of the seed data.</summary>
    public static Ft_OutCustomsDeclarationList Start(string user = "admin")
    {
        string file = Path.GetTempFileName();
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZENLEREXData.xml"), file, true);
        Ft_OutCustomsDeclarationList list = (Ft_OutCustomsDeclarationList)Program.Start(user, file);
        list.Show();
        Pump();
        if (watchdog != null) watchdog.Dispose();
        watchdog = new Timer();
        watchdog.Interval = 1000;
        watchdog.Tick += Watch;
        watchdog.Start();
        return list;
    }

    static Timer watchdog;
    static Form top;
    static readonly Stopwatch topSince = new Stopwatch();
    static string stuck;

    /// <summary>Closes a modal form that no test step answered for 10 seconds, so that no test hangs.</summary>
    static void Watch(object sender, EventArgs e)
    {
        Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
        if (form != top)
        {
            top = form;
            topSince.Restart();
        }
        else if (form != null && topSince.ElapsedMilliseconds > 10000)
        {
            stuck = form.GetType().Name + " " + form.Text + " " + (form.GetType().Name == "MessageBoxForm" ? Field<string>(form, "msgbox_text") : "");
            form.Close();
            topSince.Restart();
        }
    }

    /// <summary>Stores a declaration on the server, as an earlier session of the program did.</summary>
    public static void Store(string id, string customer, string billDate, params decimal[] quantities)
    {
        DataTable main = new DataTable("MainTable");
        foreach (string c in new[] { "CustomsDeclarationMainID", "CustomsDeclarationCode", "CompanyID", "BillDate", "CustomerID", "BillType",
            "Checker", "CheckerName", "CheckDate", "Finisher", "FinisherName", "FinishDate", "CustomsNumber", "FtDate" })
            main.Columns.Add(c);
        main.Rows.Add(id, "CD-" + id, "01", billDate, customer, "1");
        DataTable lines = new DataTable("DetailTable");
        lines.Columns.Add("ProductCode");
        lines.Columns.Add("Quantity", typeof(decimal));
        lines.Columns.Add("TaxUnitPrice", typeof(decimal));
        foreach (decimal q in quantities) lines.Rows.Add("P-" + q, q, 1m);
        DataSet result;
        Assert.True(AccessDataSet.Execute("Ft_OutCustomsDeclaration_Insert", out result, main, lines));
    }

    public static void Pump(int milliseconds = 150)
    {
        Stopwatch watch = Stopwatch.StartNew();
        do { Application.DoEvents(); System.Threading.Thread.Sleep(5); } while (watch.ElapsedMilliseconds < milliseconds);
    }

    public static ToolBarButton Button(Form form, string tag)
    {
        return form.Controls.OfType<ToolBar>().Single().Buttons.Cast<ToolBarButton>().Single(b => tag.Equals(b.Tag));
    }

    /// <summary>Clicks a toolbar button, as the toolbar does when a user clicks it.</summary>
    public static void Click(Form form, string tag)
    {
        ToolBar bar = form.Controls.OfType<ToolBar>().Single();
        typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(Button(form, tag)) });
    }

    /// <summary>Selects a row of the list's grid and double-clicks it.</summary>
    public static void DoubleClick(Form list, int row)
    {
        DataGridView grid = Grid(list);
        grid.CurrentCell = grid[0, row];
        typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
    }

    public static void ClickButton(Form form, string text)
    {
        AllControls(form).OfType<Button>().Single(b => b.Text == text).PerformClick();
    }

    /// <summary>Types keys (xdotool names, such as ctrl+f) into the form.</summary>
    public static void Key(Form form, string keys)
    {
        form.Activate();
        Grid(form).Focus();
        Pump(100);
        Process.Start("xdotool", "windowfocus --sync " + form.Handle.ToInt64()).WaitForExit();
        Process.Start("xdotool", "key " + keys).WaitForExit();
        Pump(300);
    }

    public static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control child in AllControls(c)) yield return child;
        }
    }

    public static string Text(Form form, string name)
    {
        return AllControls(form).Single(c => c.Name == name).Text;
    }

    public static void Type(Form form, string name, string text)
    {
        AllControls(form).Single(c => c.Name == name).Text = text;
    }

    public static T Field<T>(object target, string name)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (field != null) return (T)field.GetValue(target);
        }
        throw new MissingFieldException(name);
    }

    /// <summary>
    /// Runs open, which shows a modal form that meets match; act then runs on that form, and the
    /// form is closed after it if act left it open. What act throws is thrown here.
    /// </summary>
    public static void Modal(Action open, Func<Form, bool> match, Action<Form> act)
    {
        Exception error = null;
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && match(f));
            if (form == null) return;
            timer.Stop();
            try { act(form); }
            catch (Exception e) { error = e; }
            if (!form.IsDisposed && form.Visible) form.Close();
        };
        timer.Start();
        open();
        timer.Stop();
        timer.Dispose();
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        if (stuck != null)
        {
            string text = stuck;
            stuck = null;
            throw new TimeoutException("left open: " + text);
        }
    }

    public static void Modal<T>(Action open, Action<T> act) where T : Form
    {
        bool shown = false;
        Modal(open, f => f is T, f => { shown = true; act((T)f); });
        Assert.True(shown, typeof(T).Name + " was not shown");
    }

    /// <summary>The message that open shows, answered with the button; null when none is shown.</summary>
    public static string Message(Action open, string button = "OK")
    {
        string text = null;
        Modal(open, f => f.GetType().Name == "MessageBoxForm", f =>
        {
            text = Field<string>(f, "msgbox_text");
            f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
        });
        return text;
    }

    /// <summary>Edits a cell of the lines grid as a user does; a row past the last is a new line.</summary>
    public static void Edit(Form form, int row, string column, object value)
    {
        GridInput grid = AllControls(form).OfType<GridInput>().First();
        grid.Focus();
        grid.CurrentCell = grid[grid.Columns[column].Index, row];
        grid.BeginEdit(true);
        grid.EditingControl.Text = Convert.ToString(value);
        grid.EndEdit();
        Pump(50);
    }

    public static GridInput Lines(Form form)
    {
        return AllControls(form).OfType<GridInput>().First();
    }

    public static DataGridView Grid(Form form)
    {
        return AllControls(form).OfType<DataGridView>().First();
    }
}
