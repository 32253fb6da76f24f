/*
 * Builds a dialog with one table row per entry in the static FilterDefinitions array, each row
 * holding a bold header with a description, a digit-only text box with a hint icon, and a unit
 * label. Text boxes whose definition carries a regex pattern or an int bound get a FilterState in
 * textBoxStates. OnTextChanged checks the text against that state, shows or clears the error icon,
 * and enables the accept button only while no state is invalid. Callers can prefill values through
 * the FilterMap setter. On accept, OnAccept receives each filter kind mapped to its raw text, and
 * then the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Almero.DSRC.NCore.RTM;
using Almero.DSRC.NCore.RTM.Elements;
using App.Core;
using App.Strings2;
using PresTacho.LanGen;
using PresTacho.Properties;

namespace PresTacho.Views.Main
{
	using Strings = PresTacho.LanGen.Strings;

	/// <summary>
	/// Создает форму(окно) для удобного создания установок фильтра
	/// </summary>
	public class FilterSetter : Form
	{
		/// <summary>
		/// The error provider and tooltip are created in field initializers and are not added to
		/// the components container, so they are disposed here explicitly.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				errorProvider.Dispose();
				toolTip.Dispose();
			}
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// MinimumSize set here is later replaced by the constructor, which sets it to 600 after
		/// this runs.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterSetter));
			SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.AutoScroll = true;
			base.ClientSize = new Size(884, 436);
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.MinimumSize = new Size(900, 0);
			base.Name = "FilterSetter";
			base.Padding = new Padding(FormPadding);
			this.Text = "FilterSetter";
			ResumeLayout(false);
		}

		private readonly ErrorProvider errorProvider = new ErrorProvider
		{
			BlinkStyle = ErrorBlinkStyle.NeverBlink,
			Icon = Resources.error
		};

		/// <summary>
		/// Only text boxes whose definition argument is a non-empty string or an int get an entry
		/// here. This map drives validation, the accept button state and the result passed to
		/// OnAccept.
		/// </summary>
		private readonly Dictionary<TextBox, FilterState> textBoxStates = new Dictionary<TextBox, FilterState>();

		private readonly ToolTip toolTip = new ToolTip
		{
			ShowAlways = true,
			InitialDelay = 0
		};

		private readonly TableLayoutPanel tablePanel;

		private readonly Button cancelButton;

		private readonly Button acceptButton;

		private readonly FlowLayoutPanel buttonPanel;

		private readonly ResourceManager resourceManager = Strings.ResourceManager;

		private const string FontName = "Microsoft Sans Serif";

		private const int FormPadding = 10;

		/// <summary>
		/// The hint is set only for rows whose title equals the GetString21 unit and whose text
		/// parses as an int. The number is read as minutes, so 135 becomes a 2 h 15 min TimeSpan
		/// before it is formatted. If parsing fails, the previous tooltip stays.
		/// </summary>
		private void UpdateHint(string title, Control hintControl, TextBox textBox)
		{
			int num;
			if (title == StringTable.GetString21() && int.TryParse(textBox.Text, out num))
			{
				TimeSpan duration = TimeSpan.FromMinutes(num);
				toolTip.SetToolTip(hintControl, CommonExtensions.ToHoursMinutesString(duration, true));
			}
		}

		public Dictionary<int, object> FilterMap
		{
			set
			{
				if (value == null)
				{
					return;
				}
				foreach (KeyValuePair<int, object> pair in value)
				{
					// FirstOrDefault on the dictionary yields a default pair with a null Key when
					// no row has this kind, which the null check below skips.
					var match = textBoxStates.FirstOrDefault(c =>
						c.Value.GetDefinition().GetKind() == pair.Key);
					TextBox textBox = match.Key;
					if (textBox != null)
					{
						// For kinds from CONTINOUS_DRIVING through FORTNIGHTLY_DRIVING_TIME
						// inclusive, a value equal to DrivingTime.NO_LIMIT is shown as an empty
						// box. The value must be a boxed int for those kinds, or the cast throws.
						string text = ((pair.Key >= (int)RemoteTachoMonitor.CONTINOUS_DRIVING && !(pair.Key > (int)RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME)) && (int)pair.Value == DrivingTime.NO_LIMIT)
							? string.Empty
							: pair.Value.ToString();
						// The error is set here because assigning an empty string to a box that is
						// already empty raises no TextChanged, so OnTextChanged would not mark it.
						if (string.IsNullOrEmpty(text))
						{
							errorProvider.SetError(textBox, StringTable.GetString219());
							match.Value.SetInvalid(true);
							acceptButton.Enabled = false;
						}
						// Assigning Text raises TextChanged when the text differs, so non-empty
						// values are re-checked against their bound or pattern by OnTextChanged.
						textBox.Text = text;
						// This relies on CreateInputPanel adding the hint control (question icon
						// or spacer) directly after the text box.
						int childIndex = textBox.Parent.Controls.GetChildIndex(textBox);
						Control hintControl = textBox.Parent.Controls[childIndex + 1];
						UpdateHint(match.Value.GetDefinition().GetTitle(), hintControl, textBox);
					}
				}
			}
		}

		/// <summary>
		/// Builds the resource key and the fallback from the same one-based filter number.
		/// </summary>
		private string GetDescription(int index)
		{
			return CommonExtensions.GetStringOrFallback(resourceManager, string.Format(StringTable.GetString123(), index), string.Format(StringTable.GetString124(), index));
		}

		private static TableLayoutPanel CreateTablePanel()
		{
			// The three columns hold the header, the input panel and the unit label.
			return new TableLayoutPanel
			{
				Name = StringTable.GetString220(),
				Location = Point.Empty,
				AutoSize = true,
				Dock = DockStyle.Top,
				RowCount = 5,
				ColumnCount = 3,
				ColumnStyles =
				{
					new ColumnStyle(SizeType.Percent, 58f),
					new ColumnStyle(SizeType.Percent, 30f),
					new ColumnStyle(SizeType.Percent, 12f)
				}
			};
		}

		private static Control CreateHeader(string title, string description)
		{
			FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel
			{
				Dock = DockStyle.Top,
				FlowDirection = System.Windows.Forms.FlowDirection.TopDown,
				AutoSize = true,
				Padding = new Padding(0, 0, 0, 7)
			};
			// The title label has AutoSize off and is sized to the measured bold text.
			Font font = new Font(FontName, 10f, FontStyle.Bold);
			Size size = TextRenderer.MeasureText(title, font);
			Label label = new Label
			{
				Text = title,
				Font = font,
				AutoSize = false,
				Size = size
			};
			flowLayoutPanel.Controls.Add(label);
			label = new Label
			{
				Text = description,
				Font = new Font(FontName, 9f),
				ForeColor = Color.FromArgb(100, 100, 100),
				AutoSize = true
			};
			flowLayoutPanel.Controls.Add(label);
			return flowLayoutPanel;
		}

		/// <summary>
		/// A string argument becomes a compiled Regex and an int argument becomes an inclusive
		/// upper bound. Any other argument leaves the box without validation and out of the accept
		/// result.
		/// </summary>
		private Control CreateTextBox(FilterDefinition definition)
		{
			TextBox textBox = new TextBox
			{
				Margin = Padding.Empty,
				Font = new Font(FontName, 10f),
				Dock = DockStyle.Fill
			};
			textBox.KeyPress += OnDigitKeyPress;
			string text;
			if ((text = (definition.GetArgument() as string)) != null && !string.IsNullOrEmpty(text))
			{
				FilterState state = new FilterState(definition);
				state.SetValue(new Regex(text, RegexOptions.Compiled));
				textBoxStates.Add(textBox, state);
				textBox.TextChanged += OnTextChanged;
			}
			else if (definition.GetArgument() is int)
			{
				int value = (int)definition.GetArgument();
				FilterState state = new FilterState(definition);
				state.SetValue(value);
				textBoxStates.Add(textBox, state);
				textBox.TextChanged += OnTextChanged;
			}
			return textBox;
		}

		/// <summary>
		/// Checks run in order: blank text is invalid, then an int bound passes if the text parses
		/// and does not exceed it, then a Regex passes on a match, and anything else is invalid.
		/// With the speed bound 255, "90" is valid, while "300" fails the bound and, having no
		/// Regex, is marked invalid. Digit strings too long for int.TryParse are invalid as well.
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			TextBox textBox = (TextBox)sender;
			if (textBoxStates.TryGetValue(textBox, out FilterState value))
			{
				string filterString = textBox.Text;
				if (string.IsNullOrWhiteSpace(filterString))
				{
					MarkInvalid(value);
				}
				else
				{
					object obj = value.GetValue();
					int num;
					if (obj is int && int.TryParse(filterString, out num) && num <= (int)obj)
					{
						MarkValid(value);
					}
					else
					{
						Regex regex;
						if ((regex = (value.GetValue() as Regex)) != null && regex.IsMatch(filterString))
						{
							MarkValid(value);
						}
						else
						{
							MarkInvalid(value);
						}
					}
				}
				int childIndex = textBox.Parent.Controls.GetChildIndex(textBox);
				Control hintControl = textBox.Parent.Controls[childIndex + 1];
				UpdateHint(value.GetDefinition().GetTitle(), hintControl, textBox);
			}
			// This is recomputed after every change, so one invalid row keeps the accept button
			// disabled.
			acceptButton.Enabled = textBoxStates.Values.All(state => !state.IsInvalid());

			// These local functions use the captured sender, so the error icon goes on the box
			// that raised the event.
			void MarkValid(FilterState state)
			{
				errorProvider.SetError((Control)sender, string.Empty);
				state.SetInvalid(false);
			}

			void MarkInvalid(FilterState state)
			{
				errorProvider.SetError((Control)sender, resourceManager.GetString(StringTable.GetString227()));
				state.SetInvalid(true);
			}
		}

		/// <summary>
		/// The unit text is wrapped between two fixed strings and right-aligned in its cell.
		/// </summary>
		private static Control CreateUnitLabel(string unit)
		{
			FlowLayoutPanel result = new FlowLayoutPanel
			{
				Dock = DockStyle.Right,
				FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft,
				AutoSize = true
			};
			Label label = new Label
			{
				Text = StringTable.GetString221() + unit + StringTable.GetString222(),
				Font = new Font(FontName, 10f),
				TextAlign = ContentAlignment.MiddleLeft,
				AutoSize = true
			};
			result.Controls.Add(label);
			return result;
		}

		private Control CreateQuestionIcon(Size size)
		{
			return new PictureBox
			{
				Image = Resources.question,
				Size = size,
				SizeMode = PictureBoxSizeMode.CenterImage
			};
		}

		/// <summary>
		/// The child order is text box, hint control, then error spacer, which FilterMap and
		/// OnTextChanged depend on when they read the child after the text box. The icon padding of
		/// 24 pushes the error icon past the hint control.
		/// </summary>
		private Control CreateInputPanel(FilterDefinition definition)
		{
			FlowLayoutPanel flowLayoutPanel = new FlowLayoutPanel
			{
				Dock = DockStyle.Right,
				FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight,
				Margin = Padding.Empty,
				AutoSize = true,
				WrapContents = false
			};
			Control control = CreateTextBox(definition);
			errorProvider.SetIconPadding(control, 24);
			flowLayoutPanel.Controls.Add(control);
			Size iconSize = new Size(control.Height, control.Height);
			// The CURRENT_SPEED row gets an empty panel of the same square size instead of a
			// question icon, so the columns still line up.
			control = ((definition.GetKind() != (int)RemoteTachoMonitor.CURRENT_SPEED) ? CreateQuestionIcon(iconSize) : new Panel
			{
				Size = iconSize
			});
			control.Margin = Padding.Empty;
			flowLayoutPanel.Controls.Add(control);
			// This spacer reserves room for the error icon so that showing it does not shift the
			// layout.
			control = new Panel
			{
				Size = errorProvider.Icon.Size,
				Margin = Padding.Empty
			};
			flowLayoutPanel.Controls.Add(control);
			return flowLayoutPanel;
		}

		/// <summary>
		/// Receives each validated filter kind mapped to its text box text exactly as typed. It is
		/// only called from the accept button, which is disabled while any row is invalid.
		/// </summary>
		public Action<IDictionary<int, string>> OnAccept;

		public FilterSetter()
		{
			InitializeComponent();
			tablePanel = CreateTablePanel();
			// Zip pairs each definition with its array index, so the array order becomes the row
			// order. The header number is kind + 1, not the row index.
			foreach (ValueTuple<FilterDefinition, int> tuple in FilterDefinitions
				.Zip(Enumerable.Range(0, FilterDefinitions.Length), (FilterDefinition definition, int index) => new ValueTuple<FilterDefinition, int>(definition, index)))
			{
				int row = tuple.Item2;
				FilterDefinition definition = tuple.Item1;
				Control ctl = CreateHeader(string.Format(StringTable.GetString122(), definition.GetKind() + 1), GetDescription(definition.GetKind() + 1));
				tablePanel.Controls.Add(ctl, 0, row);
				ctl = CreateInputPanel(definition);
				tablePanel.Controls.Add(ctl, 1, row);
				ctl = CreateUnitLabel(definition.GetTitle());
				tablePanel.Controls.Add(ctl, 2, row);
			}
			buttonPanel = new FlowLayoutPanel
			{
				FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft,
				Padding = new Padding(0, 5, 0, 5),
				AutoSize = true
			};
			cancelButton = new Button
			{
				AutoSize = true,
				Text = resourceManager.GetString(StringTable.GetString223())
			};
			cancelButton.Click += OnCancelClick;
			acceptButton = new Button
			{
				AutoSize = true,
				Text = resourceManager.GetString(StringTable.GetString224())
			};
			acceptButton.Click += OnAcceptClick;
			// In a right-to-left flow the first control added sits rightmost, so accept appears to
			// the right of cancel.
			buttonPanel.Controls.Add(acceptButton);
			buttonPanel.Controls.Add(cancelButton);
			base.Controls.Add(tablePanel);
			base.Controls.Add(buttonPanel);
			tablePanel.SizeChanged += OnTablePanelSizeChanged;
			// The button panel is right-aligned under the table. OnTablePanelSizeChanged repeats
			// this placement whenever the auto-sized table changes size.
			buttonPanel.Location = new Point(tablePanel.Right - buttonPanel.Width, tablePanel.Location.Y + tablePanel.Height);
			buttonPanel.Height = acceptButton.Height;
			MinimumSize = new Size(600, 0);
		}

		private void OnTablePanelSizeChanged(object sender, EventArgs e)
		{
			buttonPanel.Location = new Point(tablePanel.Right - buttonPanel.Width, tablePanel.Location.Y + tablePanel.Height);
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			Close();
		}

		private void OnAcceptClick(object sender, EventArgs e)
		{
			OnAccept?.Invoke(textBoxStates.ToDictionary(pair => pair.Value.GetDefinition().GetKind(), pair => pair.Key.Text));
			Close();
		}

		private static void OnDigitKeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled drops any key that is neither a digit nor a control character, so
			// backspace and clipboard shortcuts still work.
			e.Handled = (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar));
		}

		private IContainer components;

		/// <summary>
		/// Holds a row's check, either a Regex or an int upper bound, together with its definition
		/// and the current invalid flag.
		/// </summary>
		private sealed class FilterState
		{
			private object value;

			private bool invalid;

			private readonly FilterDefinition definition;

			public FilterState(FilterDefinition definition)
			{
				this.definition = definition;
			}

			public object GetValue()
			{
				return value;
			}

			public void SetValue(object value)
			{
				this.value = value;
			}

			public bool IsInvalid()
			{
				return invalid;
			}

			public void SetInvalid(bool invalid)
			{
				this.invalid = invalid;
			}

			public FilterDefinition GetDefinition()
			{
				return definition;
			}
		}

		/// <summary>
		/// Describes one row: the filter kind used as a result key, the unit title shown beside the
		/// box, and the validation argument.
		/// </summary>
		private class FilterDefinition
		{
			private int kind;

			private string title;

			private object argument;

			public int GetKind()
			{
				return kind;
			}

			public void SetKind(int kind)
			{
				this.kind = kind;
			}

			public string GetTitle()
			{
				return title;
			}

			public void SetTitle(string title)
			{
				this.title = title;
			}

			public object GetArgument()
			{
				return argument;
			}

			public void SetArgument(object argument)
			{
				this.argument = argument;
			}
		}

		private static FilterDefinition CreateDefinition(int kind, string title, object argument)
		{
			FilterDefinition definition = new FilterDefinition();
			definition.SetKind(kind);
			definition.SetTitle(title);
			definition.SetArgument(argument);
			return definition;
		}

		/// <summary>
		/// Each int argument is the inclusive upper bound for its row, and int.MaxValue lets any
		/// parseable int pass. Rows titled with GetString21 also get the hours-and-minutes hint.
		/// </summary>
		private static readonly FilterDefinition[] FilterDefinitions = new[]
		{
			CreateDefinition((int)RemoteTachoMonitor.CURRENT_SPEED, StringTable.GetString226(), 255),
			CreateDefinition((int)RemoteTachoMonitor.LAST_GNSS_AUTH_TIMESTAMP, StringTable.GetString21(), int.MaxValue),
			CreateDefinition((int)RemoteTachoMonitor.CONTINOUS_DRIVING, StringTable.GetString21(), 500),
			CreateDefinition((int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_RTM_SHIFT, StringTable.GetString21(), 1000),
			CreateDefinition((int)RemoteTachoMonitor.LONGEST_DAILY_DRIVING_TIME_ONGOING_WEEK, StringTable.GetString21(), 1000),
			CreateDefinition((int)RemoteTachoMonitor.WEEKLY_DRIVING_TIME, StringTable.GetString21(), 5000),
			CreateDefinition((int)RemoteTachoMonitor.FORTNIGHTLY_DRIVING_TIME, StringTable.GetString21(), 7500)
		};
	}
}
