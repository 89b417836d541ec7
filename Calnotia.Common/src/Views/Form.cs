/*
 * Builds a white, shadowless form as a two-column grid inside a Frame: an auto-width label column
 * and a star-width input column, with a fixed number of auto-height rows created up front. Each
 * Add method places a control at the row index the caller passes. Entries are bound to a property
 * expression on type T, and pickers report changes through a setter callback. AddLine pairs a
 * label and an entry on one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Calnotia.Common.Converters;
using Calnotia.Common.Extensions;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class Form : Frame
    {
        private readonly Grid _grid;
        private readonly int _nbOfRow;

        public Form(int nbOfRow)
        {
            LabelColor = Color.FromHex("063a4a");
            EntryColor = Color.FromHex("#3c3c3c");
            _grid = new Grid();
            // Column 0 is Auto, so it sizes to the widest label, and column 1 takes the remaining
            // width.
            _grid.AddColumn(0, GridUnitType.Auto);
            _grid.AddColumn(1, GridUnitType.Star);
            _nbOfRow = nbOfRow;
            _grid.AddRows(_nbOfRow, GridUnitType.Auto);

            BackgroundColor = Color.White;
            Content = _grid;
            HasShadow = false;
        }

        /// <summary>
        /// Both colours are read when a control is created, so set them before adding rows;
        /// changing them later leaves existing controls as they are.
        /// </summary>
        public Color LabelColor { get; set; }
        public Color EntryColor { get; set; }

        public void AddPasswordEntry<T>(int top, Expression<Func<T, object>> sourceProperty)
        {
            Entry passwordEntry;
            // Android gets a plain Entry with a fixed text colour, and other platforms get the
            // borderless CustomEntry. EntryColor isn't applied on either path.
            if (Device.OS == TargetPlatform.Android)
            {
                passwordEntry = new Entry
                {
                    IsPassword = true,
                    TextColor = Color.FromHex("063a4a")
                };
            }
            else
            {
                passwordEntry = new CustomEntry
                {
                    HideBorders = true,
                    DisableAutoCorrect = true,
                    IsPassword = true,
                };
            }
            passwordEntry.SetBinding(Entry.TextProperty, sourceProperty);
            _grid.Children.Add(passwordEntry, 1, top);
        }

        public void AddEntry<T>(int top, Expression<Func<T, object>> sourceProperty, string placeholder,
           Keyboard keyboard = null)
        {
            var entry = new CustomEntry
            {
                HideBorders = true,
                DisableAutoCorrect = true,
                Placeholder = placeholder,
                TextColor = EntryColor
            };
            // A null keyboard leaves the entry's default keyboard in place.
            if (keyboard != null)
            {
                entry.Keyboard = keyboard;
            }
            entry.SetBinding(Entry.TextProperty, sourceProperty);
            _grid.Children.Add(entry, 1, top);
        }

        public void AddLabel(int top, string text)
        {
            var label = new Label
            {
                Text = text,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = LabelColor
            };

            _grid.Children.Add(label, 0, top);
        }

        public void AddLine<T>(int top, string label, Expression<Func<T, object>> source, Keyboard keyboard = null)
        {
            // Delegates with an empty placeholder.
            AddLine(top, label, source, string.Empty, keyboard);
        }

        public void AddLine<T>(int top, string label, Expression<Func<T, object>> source, string placeholder, Keyboard keyboard = null)
        {
            AddLabel(top, label);
            AddEntry(top, source, placeholder, keyboard);
        }

        public void AddPickerLine<T>(int top, string label, Action<T> source, Dictionary<T, string> values, T defaultValue)
        {
            AddLabel(top, label);
            var picker = new Picker
            {
                Title = label,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = EntryColor
            };
            // c follows each item's position in the dictionary's enumeration order, so the
            // default's index matches the picker item added for it. If no key matches, nothing is
            // selected.
            int c = 0;
            foreach (var value in values)
            {
                picker.Items.Add(value.Value);
                if (value.Key.Equals(defaultValue))
                {
                    picker.SelectedIndex = c;
                }
                c++;
            }
            _grid.Children.Add(picker, 1, top);
            // The handler is attached after the default is selected, so the initial selection
            // never calls source; only later changes do.
            picker.SelectedIndexChanged += (sender, args) =>
            {
                // An index of -1 means no selection, which has no key to report.
                if (picker.SelectedIndex != -1)
                {
                    string name = picker.Items[picker.SelectedIndex];
                    // The key is found by display text, so with two keys both shown as "Oui",
                    // either choice reports the first such entry's key.
                    KeyValuePair<T, string> f = values.First(x => x.Value == name);
                    source(f.Key);
                }
            };
        }
    }
}
