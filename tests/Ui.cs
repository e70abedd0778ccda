using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>Drives the screens as a user would: their controls, their handlers and the dialogs they open.</summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, All).GetValue(owner);

		public static object Call(object owner, string method, params object[] args)
		{
			var m = owner.GetType().GetMethods(All).First(x => x.Name == method && x.GetParameters().Length == args.Length);
			try { return m.Invoke(m.IsStatic ? null : owner, args); }
			catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
		}

		/// <summary>Clicks a button as a user does: it takes the focus, then is clicked.</summary>
		public static void Press(Form form, string button)
		{
			var btn = Get<Button>(form, button);
			btn.Focus();
			Application.DoEvents();
			btn.PerformClick();
		}

		/// <summary>Raises a handler that takes (sender, EventArgs).</summary>
		public static void Click(object owner, string handler) => Call(owner, handler, owner, EventArgs.Empty);

		public static void Key(object owner, string handler, Keys key) => Call(owner, handler, owner, new KeyEventArgs(key));

		/// <summary>Types into a box and leaves it, as the user does.</summary>
		public static void Type(Form form, string box, string text, string leaveHandler = null)
		{
			var txt = Get<TextBox>(form, box);
			txt.Text = text;
			txt.Modified = true;
			Call(form, leaveHandler ?? box + "_Leave", txt, EventArgs.Empty);
		}

		/// <summary>
		/// Runs the action; each modal window that opens meanwhile is handed to answer (a message box
		/// gets its text and is closed with the answer's result). Returns the message boxes' texts.
		/// </summary>
		public static List<string> Run(Action action, Func<Form, string, DialogResult> answer = null)
		{
			var texts = new List<string>();
			var seen = new Dictionary<Form, DateTime>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!f.Modal) continue;
					if (seen.ContainsKey(f))
					{
						// A window its answer left open is closed after a while, so that no test hangs.
						if (DateTime.Now - seen[f] > TimeSpan.FromSeconds(10)) { texts.Add("LEFT OPEN: " + f.Text); f.DialogResult = DialogResult.Cancel; seen[f] = DateTime.MaxValue; }
						continue;
					}
					seen[f] = DateTime.Now;
					string text = MessageText(f);
					if (text != null) texts.Add(text);
					DialogResult result = answer == null ? DialogResult.OK : answer(f, text);
					if (result != DialogResult.None) f.DialogResult = result;
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		/// <summary>The text of a message box, null for other windows.</summary>
		static string MessageText(Form f)
		{
			if (f.GetType().Name != "MessageBoxForm") return null;
			var field = f.GetType().GetField("msgbox_text", All);
			return field == null ? f.Text : (string)field.GetValue(f);
		}

		/// <summary>Answers a save or open dialog with the file name; other windows get OK.</summary>
		public static Func<Form, string, DialogResult> SaveAs(string path) => (f, text) =>
		{
			if (f.GetType().Name != "DialogForm") return DialogResult.OK;
			f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			return DialogResult.None;
		};

		/// <summary>Clicks a cell: the pointer is put over it and the button goes down and up there; the grid does the rest.</summary>
		public static void ClickCell(Form form, string grid, int row, string column)
		{
			var dgv = Get<DataGridView>(form, grid);
			if (!dgv.CanSelect) throw new InvalidOperationException(grid + " cannot be clicked");
			int col = dgv.Columns[column].Index;
			var rect = dgv.GetCellDisplayRectangle(col, row, false);
			var at = new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
			Cursor.Position = dgv.PointToScreen(at);
			dgv.Focus();
			Application.DoEvents();
			var args = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
			Call(dgv, "OnMouseDown", args);
			Call(dgv, "OnMouseUp", args);
			Call(dgv, "OnClick", EventArgs.Empty);
			Call(dgv, "OnMouseClick", args);
			Application.DoEvents();
		}

		/// <summary>Clicks a cell of a legacy DataGrid: the button goes down and up at its centre, then the click.</summary>
		public static void ClickCell(DataGrid grid, int row, int column, int clicks = 1)
		{
			if (!grid.CanSelect) throw new InvalidOperationException(grid.Name + " cannot be clicked");
			var rect = grid.GetCellBounds(row, column);
			var args = new MouseEventArgs(MouseButtons.Left, clicks, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
			Call(grid, "OnMouseDown", args);
			Call(grid, "OnMouseUp", args);
			Call(grid, clicks == 2 ? "OnDoubleClick" : "OnClick", EventArgs.Empty);
			Application.DoEvents();
		}

		/// <summary>Right-clicks the control, as the window system tells it, and clicks the item of the menu strip that opens.</summary>
		public static void ContextMenuItem(Control control, int item)
		{
			var at = control.PointToScreen(new System.Drawing.Point(10, 10));
			var msg = Message.Create(control.Handle, 0x007B, control.Handle, (IntPtr)((at.Y << 16) | at.X));
			Call(control, "WndProc", msg);
			control.ContextMenuStrip.Items[item].PerformClick();
		}

		/// <summary>The index of the first grid row whose cells hold the given values.</summary>
		public static int Row(Form form, string grid, params string[] columnValues)
		{
			var dgv = Get<DataGridView>(form, grid);
			for (int r = 0; r < dgv.Rows.Count; r++)
			{
				bool match = true;
				for (int i = 0; i < columnValues.Length; i += 2)
					match &= Convert.ToString(dgv[columnValues[i], r].Value) == columnValues[i + 1];
				if (match) return r;
			}
			return -1;
		}

		public static void Toolbar(Form form, string toolbar, string handler, int button)
		{
			var tlb = Get<ToolBar>(form, toolbar);
			if (!tlb.Buttons[button].Enabled) throw new InvalidOperationException(tlb.Buttons[button].ToolTipText + " is disabled");
			Call(form, handler, tlb, new ToolBarButtonClickEventArgs(tlb.Buttons[button]));
		}

		public static MenuItem FindMenu(Menu menu, string text)
		{
			foreach (MenuItem mi in menu.MenuItems)
			{
				if (mi.Text.Replace("&&", "\0").Replace("&", "").Replace("\0", "&") == text) return mi;
				var sub = FindMenu(mi, text);
				if (sub != null) return sub;
			}
			return null;
		}
	}
}
