/*
 * Turns a typed whole number into three sale figures: 95% of it as the amount kept, 5% as the fee,
 * and the price whose 95% equals the input. Every text change recomputes all three, and the clear
 * button resets them to zero. While the fragment is resumed, the window's soft input mode is
 * AdjustNothing so the keyboard overlays the layout. OnPause restores AdjustResize, the mode
 * declared on the activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views.InputMethods;
using Android.Text;
using System.Net.Http;
using Common;

namespace Android
{
	public class TaxCalculatorFragment : BaseFragment
	{
		private FontedTextView _youGet;
		private FontedTextView _eaGets;
		private FontedTextView _sellFor;
		private EditText _inputValue;
		private Button _clearButton;

		public TaxCalculatorFragment()
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var activity = Activity as MainActivity;
			activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
			HasOptionsMenu = true;
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.TaxLayout, container, false);

			_youGet = view.FindViewById<FontedTextView>(Resource.Id.resultYouGet);
			_eaGets = view.FindViewById<FontedTextView>(Resource.Id.resultEAGets);
			_sellFor = view.FindViewById<FontedTextView>(Resource.Id.resultSellFor);
			_inputValue = view.FindViewById<EditText>(Resource.Id.resultInputValue);
			// Fires on every keystroke, so the results track the input as it is typed.
			_inputValue.TextChanged += UpdateTotals;
			_clearButton = view.FindViewById<Button>(Resource.Id.resultClear);
			// Clearing the text raises TextChanged, which writes "???". The zero strings set
			// afterwards replace them.
			_clearButton.Click += (sender, e) => {
				_inputValue.Text = string.Empty;
				_youGet.SetText(Resource.String.zero);
				_eaGets.SetText(Resource.String.zero);
				_sellFor.SetText(Resource.String.zero);
			};
			return view;
		}

		public override void OnResume()
		{
			base.OnResume();
			// OnPause sets AdjustResize back, so the overlay is set again on every resume.
			Activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
			var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			_inputValue.RequestFocus();
			// Focus and a forced keyboard let the user type as soon as the fragment appears.
			inputMethodManager.ShowSoftInput(_inputValue, ShowFlags.Forced);
		}

		public override void OnPause()
		{
			base.OnPause();
			Activity.Window.SetSoftInputMode(SoftInput.AdjustResize);
		}

		private void UpdateTotals(object sender, Android.Text.TextChangedEventArgs args)
		{
			// An empty field shows "???" instead of numbers.
			if(_inputValue.Text != string.Empty)
			{
				int inputValue;
				try
				{
					inputValue = Convert.ToInt32(_inputValue.Text);
				}
				catch(FormatException)
				{
					// Text that is not a whole number, such as a lone minus sign, counts as zero.
					inputValue = 0;
				}
				catch(OverflowException)
				{
					// A number too large for an int is treated as the cap.
					inputValue = 20000000;
				}
				// Capping at 20,000,000 keeps the division below within int range: 20,000,000 /
				// 0.95 rounds to 21,052,632.
				if(inputValue > 20000000)
					inputValue = 20000000;
				// Example: 1000 gives 950 kept, 50 fee and 1,053 to sell for (1000 / 0.95 =
				// 1052.63). "{0:n0}" adds group separators and drops decimals.
				_youGet.Text = string.Format("{0:n0}", (int)Math.Round(inputValue * 0.95));
				_eaGets.Text = string.Format("{0:n0}", (int)Math.Round(inputValue * 0.05));
				_sellFor.Text = string.Format("{0:n0}", (int)Math.Round(inputValue / 0.95));
			}
			else
			{
				_youGet.Text = "???";
				_eaGets.Text = "???";
				_sellFor.Text = "???";
			}
		}
	}
}
