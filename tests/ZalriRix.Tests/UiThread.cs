using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace ZalriRix.Tests
{
	/// <summary>
	/// Runs the program's forms on one thread of their own, as the program does, answers the modal
	/// dialogs they open and calls their private handlers.
	/// </summary>
	public static class UiThread
	{
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		static UiThread()
		{
			Thread thread = new Thread(() =>
			{
				// an error in a timer tick or an event handler fails the test that runs it, instead of
				// being swallowed or shown in a dialog
				Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();
				foreach (Action action in work.GetConsumingEnumerable())
					action();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		/// <summary>
		/// Runs the action on the forms' thread; every modal dialog opened meanwhile is handed to
		/// answer, which returns the button to close it with. Returns the texts the dialogs showed.
		/// </summary>
		public static List<string> Run(Action action, Func<Form, string, DialogResult> answer = null)
		{
			List<string> shown = new List<string>();
			Exception failure = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				work.Add(() =>
				{
					System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
					answerer.Interval = 100;
					// Mono keeps a dialog's DialogResult from its last showing (it does not reset it to
					// None in ShowDialog), so a dialog is answered once each time it is shown.
					HashSet<Form> answered = new HashSet<Form>();
					answerer.Tick += (sender, e) =>
					{
						foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
							if (form.Modal && form.Visible && !answered.Contains(form))
							{
								string text = TextOf(form);
								shown.Add(text);
								DialogResult result = answer == null ? DialogResult.Cancel : answer(form, text);
								if (result != DialogResult.None)
								{
									answered.Add(form);
									EventHandler hidden = null;
									hidden = (s, a) => { if (!form.Visible) { answered.Remove(form); form.VisibleChanged -= hidden; } };
									form.VisibleChanged += hidden;
								}
								form.DialogResult = result;
							}
					};
					answerer.Start();
					try { action(); Application.DoEvents(); }
					catch (Exception e) { failure = e; }
					finally { answerer.Dispose(); done.Set(); }
				});
				done.WaitOne();
			}
			if (failure != null)
				throw new TargetInvocationException(failure);
			return shown;
		}

		/// <summary>
		/// Lets the forms' thread handle its messages and timers for a while.
		/// </summary>
		public static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		/// <summary>
		/// The caption and every text a dialog holds: its controls' texts and, for the message box,
		/// the message it keeps in a field.
		/// </summary>
		public static string TextOf(Control control)
		{
			string text = control.Text;
			for (Type type = control.GetType(); type != typeof(Control); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (field.FieldType == typeof(string))
						text += "|" + field.GetValue(control);
			foreach (Control child in control.Controls)
				text += "|" + TextOf(child);
			return text;
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			try { return info.Invoke(target is Type ? null : target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		/// <summary>Calls an event handler as its event does: no sender, empty arguments.</summary>
		public static void Raise(object target, string handler)
		{
			Call(target, handler, null, EventArgs.Empty);
		}

		public static T Field<T>(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			for (; type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null)
					return (T)field.GetValue(target is Type ? null : target);
			}
			throw new MissingFieldException(name);
		}
	}
}
