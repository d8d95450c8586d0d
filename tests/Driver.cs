using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using EasyDLConfig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyDLConfig.Tests
{
  /// <summary>
  /// Shows frmMain on a UI thread of its own and drives it as a user would. Each modal window that
  /// opens takes the next queued answer: a DialogResult for a message box, a path (null: Cancel) for
  /// a file dialog, an Action for any other form, which is then closed. A message box with no
  /// answer queued gets No.
  /// </summary>
  sealed class Driver : IDisposable
  {
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public readonly frmMain Main = new frmMain();
    public readonly List<string> Messages = new List<string>();
    readonly Queue<object> answers = new Queue<object>();
    readonly HashSet<Form> handled = new HashSet<Form>();
    readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

    /// <summary>Runs body on a new STA thread with a shown frmMain, and rethrows what it throws.</summary>
    public static void Run(Action<Driver> body) {
      Exception error = null;
      var thread = new Thread(() => {
        try {
          using (var driver = new Driver()) {
            body(driver);
          }
        } catch (Exception ex) {
          error = ex;
        }
      });
      thread.SetApartmentState(ApartmentState.STA);
      thread.IsBackground = true;
      thread.Start();
      Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "the UI thread hung");
      if (error != null) {
        ExceptionDispatchInfo.Capture(error).Throw();
      }
    }

    Driver() {
      timer.Tick += AnswerModals;
      timer.Start();
      Main.Show();
    }

    public void Answer(params object[] queued) {
      foreach (object answer in queued) {
        answers.Enqueue(answer);
      }
    }

    public static T Get<T>(object owner, string name) {
      return (T)owner.GetType().GetField(name, Any).GetValue(owner);
    }

    public T Get<T>(string name) {
      return Get<T>(Main, name);
    }

    /// <summary>Raises a control's event as Windows Forms does, through its On... method.</summary>
    public static void Raise(object control, string onMethod, EventArgs args) {
      control.GetType().GetMethod(onMethod, Any, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
    }

    public void Raise(string control, string onMethod) {
      Raise(Get<Control>(control), onMethod, EventArgs.Empty);
    }

    public void Click(string button) {
      Get<Button>(button).PerformClick();
    }

    public void Select(string list, object item) {
      var control = Get<ListControl>(list);
      var items = control is ListBox ? (IList)((ListBox)control).Items : ((ComboBox)control).Items;
      control.SelectedIndex = items.IndexOf(item);
    }

    /// <summary>Selects a separator for the delay and types the delay, then leaves the box.</summary>
    public void SetDelay(string separator, string delay) {
      Select("cmbDelaySeparators", separator);
      Raise("cmbDelaySeparators", "OnSelectionChangeCommitted");
      Get<TextBox>("txtDelay").Text = delay;
      Raise("txtDelay", "OnLeave");
    }

    public void Add(string list, string item) {
      Select(list, item);
      Click("btnAdd");
    }

    public string[] Format() {
      return Get<ListBox>("lstDataFormat").Items.Cast<string>().ToArray();
    }

    void AnswerModals(object sender, EventArgs e) {
      foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
        if (form == Main || !form.Modal || !handled.Add(form)) {
          continue;
        }
        object answer = answers.Count > 0 ? answers.Dequeue() : null;
        if (form.GetType().Name == "MessageBoxForm") {
          Messages.Add(Get<string>(form, "msgbox_text"));
          form.DialogResult = answer is DialogResult ? (DialogResult)answer : DialogResult.No;
        } else if (form.GetType().Name == "DialogForm") {
          AnswerFileDialog(form, (string)answer);
        } else {
          // Run after this tick, so that the modal windows the action opens are answered too.
          form.BeginInvoke((Action)(() => { ((Action<Form>)answer)(form); form.Close(); }));
        }
      }
    }

    static void AnswerFileDialog(Form dialog, string path) {
      var buttons = dialog.Controls.OfType<Button>().ToList();
      if (path == null) {
        dialog.BeginInvoke((Action)buttons.First(b => b.Text == "Cancel").PerformClick);
        return;
      }
      dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
      dialog.BeginInvoke((Action)buttons.First(b => b.Text == "Save" || b.Text == "Open").PerformClick);
    }

    public void Dispose() {
      timer.Stop();
      Main.Dispose();
    }
  }
}
