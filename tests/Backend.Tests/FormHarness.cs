using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DACBuilder;
using MySqlConnector;

namespace Backend.Tests
{
	/// <summary>
	/// Opens DACBuilder's main form on the X display and drives it through its own handlers. A
	/// dialog that opens while a handler runs is answered by Answer (Cancel by default) and its
	/// text is kept in Dialogs.
	/// </summary>
	public class FormHarness : IDisposable
	{
		public const string MysqlTest = "Server=127.0.0.1;Port=3306;Database=backend_test;User ID=backend;Password=backend";
		public BForm Form;
		public List<string> Dialogs = new List<string>();
		public Func<Form, DialogResult> Answer = f => DialogResult.Cancel;
		private Timer timer = new Timer();

		public FormHarness() : this(null) {}

		/// <summary>
		/// setup runs on the form after it is built and before it is shown (and loaded).
		/// </summary>
		public FormHarness(Action<FormHarness> setup)
		{
			this.Form = new BForm(new string[0]);
			if (setup != null) setup(this);
			this.timer.Interval = 100;
			this.timer.Tick += this.AnswerDialogs;
			this.timer.Start();
			this.Form.Show();
			Application.DoEvents();
		}

		private void AnswerDialogs(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (f == this.Form || !f.Visible || !f.Modal) continue;
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				string message = text != null ? (string)text.GetValue(f) : f.Text;
				// Mono's file dialog says so when its start folder (~/Desktop) is missing; OK goes on.
				if (message.EndsWith("the correct directory name."))
				{
					f.DialogResult = DialogResult.OK;
					continue;
				}
				this.Dialogs.Add(message);
				f.DialogResult = this.Answer(f);
			}
		}

		public object Call(string method, params object[] args)
		{
			MethodInfo m = typeof(BForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (args.Length == 0 && m.GetParameters().Length == 2) args = new object[] { null, EventArgs.Empty };
			object result = m.Invoke(this.Form, args);
			Application.DoEvents();
			return result;
		}

		public T Get<T>(string field)
		{
			return (T)typeof(BForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Form);
		}

		public void Set(string field, object value)
		{
			typeof(BForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.Form, value);
		}

		public string Code
		{
			get { return this.Get<RichTextBox>("txtCode").Text; }
		}

		public void Dispose()
		{
			this.timer.Stop();
			this.Form.Dispose();
			Application.DoEvents();
		}

		public static void MysqlExec(string sql)
		{
			Maria("CREATE DATABASE IF NOT EXISTS backend_test; USE backend_test; " + sql);
		}

		/// <summary>
		/// Runs SQL on MariaDB itself, outside any database.
		/// </summary>
		public static void Maria(string sql)
		{
			using (MySqlConnection c = new MySqlConnection("Server=127.0.0.1;Port=3306;User ID=backend;Password=backend;Allow User Variables=true"))
			{
				c.Open();
				new MySqlCommand(sql, c).ExecuteNonQuery();
			}
		}
	}
}
