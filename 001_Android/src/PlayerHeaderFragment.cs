/*
 * Shows a player's card header: name, rating, position, six labelled attribute values, club,
 * league, nation, images and console price bands. OnCreateView looks up every view by id, then
 * LoadData fills them from the player given to the constructor and lastly starts GetPrices.
 * GetPrices fetches the price bands in the background and writes them on the UI thread once they
 * arrive. The player field is the only data source, so an instance built with the parameterless
 * constructor has nothing to show.
 */
using System;

using Common;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Extensions;
using Android.Graphics;

namespace Android
{
	public class PlayerHeaderFragment : BaseFragment
	{
		/// <summary>
		/// Set only by the player constructor; every value on screen is read from it.
		/// </summary>
		Player _player;
		FontedTextView _cardName;   
		FontedTextView _cardRating; 
		FontedTextView _position;   
		FontedTextView _attr1;      
		FontedTextView _attr2;      
		FontedTextView _attr3;      
		FontedTextView _attr4;      
		FontedTextView _attr5;      
		FontedTextView _attr6;      
		FontedTextView _headlineName; 
		FontedTextView _club;       
		FontedTextView _league;     
		FontedTextView _nation;     
		/// <summary>
		/// Lowest and highest price of the player's band on each console; filled by GetPrices and
		/// left as laid out until then, or when offline.
		/// </summary>
		FontedTextView _psnBandMin; 
		FontedTextView _psnBandMax; 
		FontedTextView _xboxBandMin;
		FontedTextView _xboxBandMax;
		ImageView _cardImage;   
		ImageView _clubImage;   
		ImageView _nationImage; 
		ImageView _portraitImage;

		public PlayerHeaderFragment() : base()
		{ }

		public PlayerHeaderFragment(Player player) : base()
		{
			_player = player;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.PlayerHeaderFragment, container, false);

			_cardName = view.FindViewById<FontedTextView>(Resource.Id.CardName);
			_cardRating = view.FindViewById<FontedTextView>(Resource.Id.CardRating);
			_position = view.FindViewById<FontedTextView>(Resource.Id.CardPosition);
			_attr1 = view.FindViewById<FontedTextView>(Resource.Id.Attribute1);
			_attr2 = view.FindViewById<FontedTextView>(Resource.Id.Attribute2);
			_attr3 = view.FindViewById<FontedTextView>(Resource.Id.Attribute3);
			_attr4 = view.FindViewById<FontedTextView>(Resource.Id.Attribute4);
			_attr5 = view.FindViewById<FontedTextView>(Resource.Id.Attribute5);
			_attr6 = view.FindViewById<FontedTextView>(Resource.Id.Attribute6);
			_cardImage = view.FindViewById<ImageView>(Resource.Id.CardBackground);
			_clubImage = view.FindViewById<ImageView>(Resource.Id.ClubImage);
			_nationImage = view.FindViewById<ImageView>(Resource.Id.NationImage);
			_portraitImage = view.FindViewById<ImageView>(Resource.Id.PlayerPortrait);
			_headlineName = view.FindViewById<FontedTextView>(Resource.Id.HeadlineName);
			_club = view.FindViewById<FontedTextView>(Resource.Id.ClubText);
			_league = view.FindViewById<FontedTextView>(Resource.Id.LeagueText);
			_nation = view.FindViewById<FontedTextView>(Resource.Id.NationText);
			_psnBandMin = view.FindViewById<FontedTextView>(Resource.Id.PlayStationBandMin);
			_psnBandMax = view.FindViewById<FontedTextView>(Resource.Id.PlayStationBandMax);
			_xboxBandMin = view.FindViewById<FontedTextView>(Resource.Id.XboxBandMin);
			_xboxBandMax = view.FindViewById<FontedTextView>(Resource.Id.XboxBandMax);

			// Any failure while filling the views is reported with the player id, blank when the
			// fragment was recreated without a player, and the view is still returned, partly
			// filled.
			try
			{
				LoadData();
			}
			catch (Exception ex)
			{
				Xamarin.Insights.Report(ex, "playerId", _player == null ? string.Empty : _player.Id.ToString());
			}

			return view;
		}

		private void LoadData()
		{
			_cardName.Text = _player.ShortName.ToUpperInvariant();
			_cardName.SetFontTitilliumWebSemiBold();
			_cardRating.Text = _player.Rating.ToString();
			_cardRating.SetFontTitilliumWebSemiBold();
			_position.Text = _player.Position;
      _position.SetFontTitilliumWebSemiBold();
		  _attr1.SetFontTitilliumWebSemiBold();
			_attr2.SetFontTitilliumWebSemiBold();
			_attr3.SetFontTitilliumWebSemiBold();
			_attr4.SetFontTitilliumWebSemiBold();
			_attr5.SetFontTitilliumWebSemiBold();
			_attr6.SetFontTitilliumWebSemiBold();
			// Goalkeepers get keeper labels on the first five values and everyone else gets
			// outfield labels; the sixth is labelled PHY in both cases. An outfield player with
			// Attr1 of 85 shows "85 PAC".
			if (_player.IsGoalKeeper())
			{
				_attr1.Text = string.Format("{0} DIV", _player.Attr1); 
				_attr2.Text = string.Format("{0} HAN", _player.Attr2);  
				_attr3.Text = string.Format("{0} KIC", _player.Attr3);  
				_attr4.Text = string.Format("{0} REF", _player.Attr4);  
				_attr5.Text = string.Format("{0} POS", _player.Attr5);  
			}
			else
			{
				_attr1.Text = string.Format("{0} PAC", _player.Attr1); 
				_attr2.Text = string.Format("{0} SHO", _player.Attr2);
				_attr3.Text = string.Format("{0} PAS", _player.Attr3);   
				_attr4.Text = string.Format("{0} DRI", _player.Attr4); 
				_attr5.Text = string.Format("{0} DEF", _player.Attr5);   
			}
			_attr6.Text = string.Format("{0} PHY", _player.Attr6);   
			_headlineName.Text = _player.FullName;
			// A missing league or nation shows empty text, while a missing club below leaves the
			// club text and crest as laid out.
			_league.Text = _player.League == null ? string.Empty : _player.League.Name;
			_nation.Text = _player.Nation == null ? string.Empty : _player.Nation.Name;
			// The background resource name is built from the level image name, so a LevelImageName
			// of "x" asks for "card_large_x"; the placeholder card is passed as the fallback
			// argument.
			_cardImage.Fit(FileManager.GetImageResource(this.Activity, string.Format("card_large_{0}", _player.LevelImageName), Resource.Drawable.player_card_placeholder));
			
			if (_player.Nation != null)
				_nationImage.Fit(_player.Nation.FlagUrl);
				
				
			if (_player.Club != null)
			{
				_club.Text = _player.Club.Name;
				_clubImage.Fit(_player.Club.CrestUrl);
			}

			_portraitImage.Fit(_player.PortraitImageURL, Resource.Drawable.player_silhouette);

			// Started last so every other view is filled first; it returns at its first await, so
			// prices appear after OnCreateView has returned.
			GetPrices();
		}

		private async void GetPrices()
		{
			// No request is made when BaseActivity reports no connection, so the band texts keep
			// their layout values.
			if ((Activity as BaseActivity).IsConnected) 
			{
				// Because the method is async void, an exception from this call or after it does
				// not reach the try in OnCreateView.
				var priceResponse = await PriceService.PriceClient.GetPlayerPrice(_player.Id);

				// The fragment may be detached while the request is pending; Activity is then null
				// and the result is dropped.
				if (Activity != null) 
				{
					// The texts are set through RunOnUiThread so the writes happen on the UI
					// thread whatever thread the await resumes on.
					Activity.RunOnUiThread(() => 
						{
							_psnBandMin.Text = priceResponse.GetPlayStationBandMinDisplay();
							_psnBandMax.Text = priceResponse.GetPlayStationBandMaxDisplay();
							_xboxBandMin.Text = priceResponse.GetXboxBandMinDisplay();
							_xboxBandMax.Text = priceResponse.GetXboxBandMaxDisplay();
					});
				}
			}
		}
	}
}
