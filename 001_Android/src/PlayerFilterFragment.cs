/*
 * Builds a screen of filter rows for the player list from a dictionary of filter values, one row
 * per filter. Each row shows a label and the current value, and opens one or two pickers when
 * tapped. CreateSpinner handles filters with a single list of choices. CreateDoubleSpinner handles
 * filters whose main list has entries that open a second list of detail choices. The apply button
 * is hidden and only pops the back stack; the clear button replaces the state with a copy of the
 * defaults, raises the event and pops.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Common;

namespace Android
{
    /// <summary>
    /// Edits a copy of the player list filters: every change is written into _filterState and
    /// raised at once through FilterStateUpdated, so the list updates without an apply step.
    /// </summary>
    public class PlayerFilterFragment : BaseFragment
    {
        private LinearLayout _detailLayout;
        /// <summary>
        /// Counts the rows made so far and is used only to alternate row colors; it is not reset,
        /// so rows of a recreated view continue the count.
        /// </summary>
        private int _rowCount;
        private Button _applyButton;
        private Button _clearButton;
        /// <summary>
        /// Holds the dictionary given to the constructor, written in place by picker changes. The
        /// clear button swaps it for a new dictionary built from DefaultFilterValues, so after
        /// clearing the event carries a different instance than the caller passed in.
        /// </summary>
        private Dictionary<PlayerListFragment.Filters, string> _filterState;
        /// <summary>
        /// Raised with the live _filterState dictionary, not a snapshot, so a handler that keeps
        /// the reference sees later changes.
        /// </summary>
        public event EventHandler<FilterStateUpdatedEventArgs> FilterStateUpdated;

        public PlayerFilterFragment() { }

        public PlayerFilterFragment(Dictionary<PlayerListFragment.Filters, string> filterState)
        {
            _filterState = filterState;
        }

        public class FilterStateUpdatedEventArgs : EventArgs
        {
            public FilterStateUpdatedEventArgs(Dictionary<PlayerListFragment.Filters, string> filterState)
            {
                FilterState = filterState;
            }
            public Dictionary<PlayerListFragment.Filters, string> FilterState { get; private set; }
        }

        private void OnFilterStateUpdate(FilterStateUpdatedEventArgs e)
        {
            // Copying the delegate to a local before the null check means a handler removed
            // between the check and the call cannot leave a null to invoke.
            var handler = FilterStateUpdated;
            if (handler != null) { handler(this, e); }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.player_filter_layout, container, false);
            _detailLayout = view.FindViewById<LinearLayout>(Resource.Id.detail_layout);
            _applyButton = view.FindViewById<Button>(Resource.Id.filter_apply_button);
            _applyButton.Click += (sender, e) =>
            {
                var activity = (BaseActivity)Activity;
                activity.SupportFragmentManager.PopBackStack();
            };
            _applyButton.Visibility = ViewStates.Gone;
            _clearButton = view.FindViewById<Button>(Resource.Id.filter_clear_button);
            _clearButton.Click += (sender, e) =>
            {
                // Copies the defaults into a new dictionary, so later picker changes never edit
                // DefaultFilterValues itself.
                _filterState = new Dictionary<PlayerListFragment.Filters, string>(PlayerListFragment.DefaultFilterValues);
                OnFilterStateUpdate(new FilterStateUpdatedEventArgs(_filterState));
                var activity = (BaseActivity)Activity;
                activity.SupportFragmentManager.PopBackStack();
            };
            PopulateData();
            return view;
        }

        private void PopulateData()
        {
            // Rows appear in call order: five with a main and a detail picker, then five with a
            // single picker. Each call reads its starting value for its key from _filterState.
            CreateDoubleSpinner("Sort", PlayerListFragment.Filters.Sort, Filters.SortMainFilter, Filters.SortSubFilter);
            CreateDoubleSpinner("Position", PlayerListFragment.Filters.Position, Filters.PositionMainFilter, Filters.PositionSubFilter);
            CreateDoubleSpinner("Level", PlayerListFragment.Filters.Level, Filters.LevelMainFilter, Filters.LevelSubFilter);
            CreateDoubleSpinner("Nation", PlayerListFragment.Filters.Nation, Filters.NationMainFilter, Filters.NationSubFilter);
            CreateDoubleSpinner("League", PlayerListFragment.Filters.League, Filters.LeagueMainFilter, Filters.LeagueSubFilter);
            CreateSpinner("W/R", PlayerListFragment.Filters.Workrate, Filters.WorkrateFilter);
            CreateSpinner("Skills", PlayerListFragment.Filters.Skills, Filters.SkillsFilter);
            CreateSpinner("Weakfoot", PlayerListFragment.Filters.Weakfoot, Filters.WeakfootFilter);
            CreateSpinner("PS Price", PlayerListFragment.Filters.PlaystationPrice, Filters.PSPriceFilter);
            CreateSpinner("XB Price", PlayerListFragment.Filters.XboxPrice, Filters.XboxPriceFilter);
        }

        private LinearLayout CreateRow()
        {
            _rowCount++;
            var layout = new LinearLayout(Activity);
            layout.Orientation = Android.Widget.Orientation.Vertical;
            layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
            layout.SetPadding(15, 15, 15, 15);
            // Odd counts, starting with the first row at 1, get the highlight color; even counts
            // get the plain color.
            if (_rowCount % 2 == 0)
            {
                layout.SetBackgroundColor(Resources.GetColor(Resource.Color.list_alternate_color));
            }
            else
            {
                layout.SetBackgroundColor(Resources.GetColor(Resource.Color.list_alternate_color_highlight));
            }
            return layout;
        }

        private LinearLayout CreateHorizontalSubRow()
        {
            return new LinearLayout(Activity)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent)
            };
        }

        private TextView AddText(LinearLayout layout, string label, bool bold = false)
        {
            var labelText = new TextView(Activity);
            labelText.Text = label;
            if (bold)
            {
                labelText.SetTypeface(null, TypefaceStyle.Bold);
            }
            labelText.SetPadding(25, 0, 25, 25);
            // The weight of 1 lets the label and the value split the row width; the caller then
            // sets right gravity on the value so its text sits at the right edge.
            labelText.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1);
            labelText.SetTextColor(Resources.GetColor(Resource.Color.text_standard_color));
            layout.AddView(labelText);
            return labelText;
        }

        /// <summary>
        /// One row with a label and the current value; tapping the row shows or hides a single
        /// picker over spinnerArray. _filterState must already hold a key for filter, or the lookup
        /// throws.
        /// </summary>
        private void CreateSpinner(string label, PlayerListFragment.Filters filter, string[] spinnerArray)
        {
            var initialValue = _filterState[filter];
            var layout = CreateRow();
            var topRow = CreateHorizontalSubRow();
            AddText(topRow, label);
            var selectedValue = AddText(topRow, initialValue);
            selectedValue.Gravity = GravityFlags.Right;
            UpdateColor(selectedValue, filter);
            var spinnerRow = CreateHorizontalSubRow();
            // Starts hidden; each tap on the top row flips it, so one tap opens the picker and the
            // next closes it.
            spinnerRow.Visibility = ViewStates.Gone;
            topRow.Click += (sender, e) =>
            {
                spinnerRow.Visibility = spinnerRow.Visibility == ViewStates.Gone ? ViewStates.Visible : ViewStates.Gone;
            };

            var picker = new NumberPicker(Activity);
            picker.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1);
            picker.MinValue = 0;
            // The picker value is an index into spinnerArray, shown as text through
            // SetDisplayedValues, so MaxValue is the last index: three entries give the range 0 to
            // 2.
            picker.MaxValue = spinnerArray.Length - 1;
            picker.WrapSelectorWheel = false;
            picker.SetDisplayedValues(spinnerArray);
            picker.ValueChanged += (sender, e) => 
            {
                // The bound check keeps an index outside spinnerArray from being read.
                if (e.NewVal < spinnerArray.Length)
                {
                    var entry = spinnerArray[e.NewVal];
                    selectedValue.Text = entry;
                    UpdateColor(selectedValue, filter);
                    // Stores the text just shown, then raises the whole dictionary, not only the
                    // changed key.
                    _filterState[filter] = selectedValue.Text;
                    OnFilterStateUpdate(new FilterStateUpdatedEventArgs(_filterState));
                }
            };

            // FindIndex compares with Equals, so only an exact, case-sensitive match selects the
            // starting entry.
            var initialIndex = Array.FindIndex(spinnerArray, x => { return x.Equals(initialValue); });
            picker.Value = initialIndex;

            spinnerRow.AddView(picker);
            layout.AddView(topRow);
            layout.AddView(spinnerRow);
            _detailLayout.AddView(layout);
            return;
        }

        /// <summary>
        /// detailDictionary maps a main entry to its list of detail choices. A main entry with no
        /// key there has no second picker and is stored as the value itself.
        /// </summary>
        private void CreateDoubleSpinner(string label, PlayerListFragment.Filters filter, string[] mainSpinnerArray, Dictionary<string, string[]> detailDictionary)
        {
            var initialValue = _filterState[filter];
            var layout = CreateRow();
            var topRow = CreateHorizontalSubRow();
            AddText(topRow, label);
            var selectedValue = AddText(topRow, initialValue);
            selectedValue.Gravity = GravityFlags.Right;
            UpdateColor(selectedValue, filter);
            var spinnerRow = CreateHorizontalSubRow();
            spinnerRow.Visibility = ViewStates.Gone;
            topRow.Click += (sender, e) =>
            {
                spinnerRow.Visibility = spinnerRow.Visibility == ViewStates.Gone ? ViewStates.Visible : ViewStates.Gone;
            };

            // Main spinner
            var mainPicker = new NumberPicker(Activity);
            mainPicker.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1);
            mainPicker.MinValue = 0;
            mainPicker.MaxValue = mainSpinnerArray.Length - 1;
            mainPicker.WrapSelectorWheel = false;
            mainPicker.SetDisplayedValues(mainSpinnerArray);

            // Detail spinner
            var detailPicker = new NumberPicker(Activity);
            detailPicker.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 1);
            // Stays hidden until a main entry with details is picked or the starting value is
            // found in a detail list.
            detailPicker.Visibility = ViewStates.Gone;

            mainPicker.ValueChanged += (sender, e) => 
            {
                // Picking a main entry stores it unless it has a detail list, in which case the
                // first detail entry replaces it. For example, main entry X with details [A, B]
                // stores A, and scrolling the detail picker to 1 then stores B.
                if (e.NewVal < mainSpinnerArray.Length)
                {
                    var entry = mainSpinnerArray[e.NewVal];
                    selectedValue.Text = entry;
                    // The detail picker is hidden first and shown again only when the new entry
                    // has details.
                    detailPicker.Visibility = ViewStates.Gone;
                    string[] subArray;
                    if (detailDictionary.TryGetValue(entry, out subArray))
                    {
                        // The value is reset to 0 and the range set before the new list, so a
                        // larger index or range from the old list is never kept against a
                        // shorter list.
                        detailPicker.Value = 0;
                        detailPicker.Visibility = ViewStates.Visible;
                        detailPicker.SetDisplayedValues(null);
                        detailPicker.MinValue = 0;
                        detailPicker.MaxValue = subArray.Length - 1;
                        detailPicker.SetDisplayedValues(subArray);
                        detailPicker.WrapSelectorWheel = false;
                        selectedValue.Text = subArray[0];
                    }
                    UpdateColor(selectedValue, filter);
                    _filterState[filter] = selectedValue.Text;
                    OnFilterStateUpdate(new FilterStateUpdatedEventArgs(_filterState));
                }
            };

            detailPicker.ValueChanged += (detailSender, detailE) =>
            {
                string[] subArray;
                // The detail list is looked up again from the main picker's current value rather
                // than captured, so it follows whichever main entry is selected.
                var mainEntry = mainSpinnerArray[mainPicker.Value];
                if (detailDictionary.TryGetValue(mainEntry, out subArray) && detailE.NewVal < subArray.Length)
                {
                    var entry = subArray[detailE.NewVal];
                    selectedValue.Text = entry;
                    UpdateColor(selectedValue, filter);
                    _filterState[filter] = selectedValue.Text;
                    OnFilterStateUpdate(new FilterStateUpdatedEventArgs(_filterState));
                }
            };
            // The starting value is first looked for among the main entries. If it is found there,
            // the main picker starts at it and the detail picker stays hidden, even when that
            // entry has details.
            var initialIndex = Array.FindIndex(mainSpinnerArray, x => { return x.Equals(initialValue); });
            if (initialIndex >= 0)
            {
                mainPicker.Value = initialIndex;
            }
            else
            {
                // Otherwise the detail lists are searched in dictionary order, and the first one
                // holding the value sets both pickers. For example, starting value B in X's list
                // [A, B] puts the main picker on X's index and the detail picker on 1.
                detailPicker.Visibility = ViewStates.Visible;
                foreach (var subArray in detailDictionary)
                {
                    var value = subArray.Value;
                    initialIndex = Array.FindIndex(value, x => { return x.Equals(initialValue); });
                    if (initialIndex >= 0)
                    {
                        mainPicker.Value = Array.FindIndex(mainSpinnerArray, x => { return x.Equals(subArray.Key); });
                        // The displayed array is set before the range here; the range then matches
                        // the length of this same array.
                        detailPicker.SetDisplayedValues(value);
                        detailPicker.MinValue = 0;
                        detailPicker.MaxValue = value.Length - 1;
                        detailPicker.WrapSelectorWheel = false;
                        detailPicker.Value = initialIndex;
                        break;
                    }
                }
            }

            spinnerRow.AddView(mainPicker);
            spinnerRow.AddView(detailPicker);
            layout.AddView(topRow);
            layout.AddView(spinnerRow);
            _detailLayout.AddView(layout);
            return;
        }
        private void UpdateColor(TextView textView, PlayerListFragment.Filters filter)
        {
            // Compares the value with the default for this filter. A row shows the unselected
            // color while it holds the default and the standard color once changed, so
            // DefaultFilterValues must hold a key for every filter shown.
            if (textView.Text == PlayerListFragment.DefaultFilterValues[filter])
            {
                textView.SetTextColor(Resources.GetColor(Resource.Color.unselected_text_color));
            }
            else
            {
                textView.SetTextColor(Resources.GetColor(Resource.Color.text_standard_color));
            }
        }
    }
}
