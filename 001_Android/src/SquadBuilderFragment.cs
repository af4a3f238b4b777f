/*
 * Runs the squad builder screen. It hosts a PitchFragment showing a Squad, turns taps, long
 * presses and drags on its cards into changes to that squad, and redraws through UpdatePitch. The
 * squad is shared with BaseActivity.BuilderSquad: it is read in OnCreate and written back in
 * OnPause, so it survives the fragment being recreated. A draft mode, toggled by the draft icon,
 * starts a DraftFragment whose finished player list limits every player picker until drafting
 * ends. The options menu picks a formation, resets the squad after confirmation, or opens the save
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Common;
using Android.Preferences;
using Android.Extensions;

namespace Android
{
	public class SquadBuilderFragment : BaseFragment
	{
		#region Controls

		PitchFragment _pitchFragment; 
		ImageView _draftImage;       
		ImageView _trashImage;

		#endregion

		#region Member Variables

		Squad _squad;
		/// <summary>
		/// True from starting a draft until ending it; chooses the unlocked or locked draft icon.
		/// </summary>
		bool _currentlyDrafting;
		DraftFragment _draftFragment;
		/// <summary>
		/// Players returned by the draft; while set, player pickers offer only these.
		/// </summary>
		List<Player> _draftPlayers;

		#endregion

		#region Constructor

		public SquadBuilderFragment()
		{
		}

		#endregion

		#region Overrides

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// A squad kept on the activity is reused; otherwise a new one with Formation3412 is
			// started.
			_squad = ((BaseActivity)this.Activity).BuilderSquad;
			if (_squad == null)
			{
				_squad = new Squad(new Formation3412());
			}

			HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.SquadBuilderFragment, container, false);

			// A new PitchFragment is made on every view creation; when one already existed, the
			// new one starts from its current squad so earlier changes carry over.
			_pitchFragment = _pitchFragment == null ? new PitchFragment(_squad) : new PitchFragment(_pitchFragment.CurrentSquad);
			
			if (_draftFragment != null)
			{
				// A draft fragment with packs still to open means the draft was not completed, so
				// draft mode and any drafted players are dropped.
				if (_draftFragment.PacksRemaining > 0)
				{
					_currentlyDrafting = false;
					_draftPlayers = null;
				}
			}

			if (Activity == null)
				return null;
				
			var baseActivity = this.Activity as BaseActivity;
			
			try
			{
				baseActivity.SupportFragmentManager.BeginTransaction()
						.Replace(Resource.Id.OnPitchCardsLayout, _pitchFragment)
						.Commit();
			}
			catch(Exception ex)
			{
				Xamarin.Insights.Report(ex);
				baseActivity.SupportFragmentManager.PopBackStack();
			}
				
			_draftImage = view.FindViewById<ImageView>(Resource.Id.DraftImage);
			_trashImage = view.FindViewById<ImageView>(Resource.Id.TrashImage);

			PopulateData();

			var prefs = PreferenceManager.GetDefaultSharedPreferences (Activity);

			// The first-run help dialog shows only while this flag is missing or true; it is set
			// to false right after showing, so later visits skip it.
			if (prefs.GetBoolean ("firstRunSquadBuilder", true)) 
			{
				var dialog = new Dialog (Activity, Resource.Style.no_background_dialog);
				dialog.SetContentView (Resource.Layout.first_run_pitch);

				var payImage = dialog.FindViewById<ImageView> (Resource.Id.payImage);
				payImage.SetImageDrawable (Resources.GetDrawable (Resource.Drawable.pay_full_locked));

				var layout = dialog.FindViewById<LinearLayout> (Resource.Id.InformationLayout);

				layout.Click += (sender, e) => 
				{
					dialog.Dismiss ();
				};

				dialog.Show ();

				prefs.Edit().PutBoolean("firstRunSquadBuilder", false).Commit();
			}

			return view;
		}

		public override void OnPause()
		{
			base.OnPause();

			((BaseActivity)this.Activity).BuilderSquad = _squad;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.SquadBuilderMenu, menu);
		}

		#endregion

		#region Private Methods

		private void PopulateData()
		{
			// Handlers attach to the PitchFragment created in this OnCreateView, so each new pitch
			// gets its own set.
			_pitchFragment.CardClicked += (sender, e) => 
				{	
					var selectedField = _squad.Field[e.Slot];

					// no player
					if (selectedField.Player == null) 
					{ 
						var baseActivity = this.Activity as BaseActivity;

						var playerListFragment = new PlayerListFragment (p => {
							PlayerSelected(p, e.Slot); },
							null);

						if (_draftPlayers != null)
							playerListFragment.LimitedPlayerList = _draftPlayers;

						baseActivity.AddFragmentToStack (playerListFragment, "Select Player");
					} 
					// player
					else 
					{
						// Tapping a filled slot cycles through the positions related to the
						// player's own position. With related positions [A, B, C] and the slot at
						// B it moves to C, and from C it wraps to A. A slot position not in the
						// list gives FindIndex -1, so it moves to the first entry.
						var relatedPositions = Squad.AllRelatedPositions[selectedField.Player.Position];

						var currentIndex = Array.FindIndex (relatedPositions, p => p == selectedField.Position); 

						// set position to first available
						if (currentIndex == relatedPositions.Length - 1) 
						{
							_squad.SetPlayerPosition (e.Slot, relatedPositions [0]);
						} 
						// set position to next available
						else 
						{						
							_squad.SetPlayerPosition (e.Slot, relatedPositions [currentIndex + 1]);
						}

						UpdatePitch ();
					}
				};

			// A long press always opens the picker, even on a filled slot, so the player can be
			// replaced.
			_pitchFragment.CardLongClicked += (sender, e) => 
				{
					var baseActivity = this.Activity as BaseActivity;
					var playerListFragment = new PlayerListFragment(p => { PlayerSelected(p, e.Slot); }, null);
					if (_draftPlayers != null)
						playerListFragment.LimitedPlayerList = _draftPlayers;
					baseActivity.AddFragmentToStack(playerListFragment, "Select Player");
				};

			_pitchFragment.DragFinished = DragFinished;

			_draftImage.Visibility = ViewStates.Visible;

			try
			{
				_draftImage.Fit(Resource.Drawable.pay_full_locked);
			}
			catch(Exception ex)
			{
				Xamarin.Insights.Report(ex, Xamarin.Insights.Severity.Error);
			}
			finally
			{
				// Placed in finally so the click handler and the right locked or unlocked icon are
				// set even when the first Fit throws.
				_draftImage.Clickable = true;
				_draftImage.Click += (sender, e) => 
				{
					DraftClicked();
				};
				_draftImage.Fit(_currentlyDrafting ? Resource.Drawable.pay_full_unlocked : Resource.Drawable.pay_full_locked);
			}

			_trashImage.Visibility = ViewStates.Visible;

			try
			{
				_trashImage.Fit(Resource.Drawable.trash);
			}
			catch(Exception ex)
			{
				Xamarin.Insights.Report(ex, Xamarin.Insights.Severity.Error);
			}
			finally
			{
				// The trash icon stays faint at alpha 70 of 255 and brightens to 250 while a drag
				// is under way.
				_trashImage.SetAlpha(70);
				_trashImage.Drag += HandleTrashDrag;
			}

			(this.Activity as BaseActivity).SupportActionBar.Title = string.Format("CHEM: {0}", _squad.Chemistry);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.ChooseFormation:
						var baseActivity = this.Activity as BaseActivity;
						baseActivity.AddFragmentToStack(new FormationListFragment(
							(formation) => { FormationClicked (formation); }), "Select Formation");
					return true;
				
				// The reset runs only from the Yes button; No does nothing.
				case Resource.Id.ResetTeam:
					var builder = new AlertDialog.Builder(this.Activity)
							.SetMessage(this.Resources.GetString(Resource.String.ResetSquadMessage))
							.SetPositiveButton(this.Resources.GetString(Resource.String.No), (sender, args) =>
							{})
							.SetNegativeButton(this.Resources.GetString(Resource.String.Yes), (sender, args) =>
							{
								ResetSquad();
							})
							.SetTitle(this.Resources.GetString(Resource.String.Warning));
					builder.Create();
					builder.Show();

					return true;

				case Resource.Id.SaveSquad:
					((BaseActivity)this.Activity).AddFragmentToStack(new SquadSaveFragment(_squad), "Squad Builder");
					return true;
				
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		/// <summary>
		/// Swaps two cards. Each card's slot is found by value in the Cards map, and each slot is
		/// given the other card's player and position. Both reads come from the cards' own
		/// FieldPlayer, which UpdatePitch refreshes only afterwards, so the second SetPlayer still
		/// sees the original players.
		/// </summary>
		void DragFinished(PitchCardFragment oldCard, PitchCardFragment newCard)
		{
			if ((_pitchFragment != null) && (_squad != null))
			{
				var oldField = (from x in _pitchFragment.Cards where x.Value == oldCard select x.Key).FirstOrDefault();
				var newField = (from x in _pitchFragment.Cards where x.Value == newCard select x.Key).FirstOrDefault();
				_squad.SetPlayer(oldField, newCard.FieldPlayer.Player, newCard.FieldPlayer.Position, false);
				_squad.SetPlayer(newField, oldCard.FieldPlayer.Player, oldCard.FieldPlayer.Position, false);
				UpdatePitch();
			}
		}

		private void FormationClicked (Formation formation)
		{
			// Changes the formation on the pitch's squad and redraws only the pitch, without the
			// card refresh or chemistry title that UpdatePitch does.
			_pitchFragment.CurrentSquad.Formation = formation;
			_pitchFragment.PopulateData ();
		}

		/// <summary>
		/// Central redraw after any squad change. It refreshes the draft icon, copies each slot's
		/// field player from the squad onto its card, repopulates the cards and then the pitch, and
		/// shows the squad chemistry in the action bar title. With no cards, only the icon and the
		/// title change.
		/// </summary>
		private void UpdatePitch()
		{
			_draftImage.Fit(_currentlyDrafting ? Resource.Drawable.pay_full_unlocked : Resource.Drawable.pay_full_locked);
			_pitchFragment.CurrentSquad = _squad;
			if (_pitchFragment.Cards.Any())
			{
				_pitchFragment.Cards.ToList().ForEach(card =>
				{
					_pitchFragment.Cards[card.Key].FieldPlayer = _squad.Field[card.Key];
					card.Value.PopulateData();
				});
				_pitchFragment.PopulateData();
			}
			(this.Activity as BaseActivity).SupportActionBar.Title = string.Format("CHEM: {0}", _squad.Chemistry);
		}

		private void ResetSquad()
		{
			foreach (var slot in Enum.GetValues(typeof(Squad.FieldSlots)).Cast<Squad.FieldSlots>())
			{
				_squad.SetPlayer(slot, null, null, false);
			}

			UpdatePitch ();
		}

		void DraftClicked ()
		{
			if (!_currentlyDrafting) 
			{
				// Any filled slot counts as an existing squad and triggers a confirmation, since
				// starting a draft empties the squad.
				bool existingSquad = false;

				foreach (var field in Squad.GetFieldSlotEnumerable()) 
				{
					if (_squad.Field [field].Player != null) 
					{
						existingSquad = true;
						break;
					}
				}

				_draftFragment = new DraftFragment();
				_draftFragment.DraftFinished = DraftFinished;

				if (existingSquad) 
				{
					var builder = new AlertDialog.Builder(this.Activity)
							.SetMessage(this.Resources.GetString(Resource.String.StartDraftingMessage))
							.SetPositiveButton(this.Resources.GetString(Resource.String.No), (sender, args) =>
							{})
							.SetNegativeButton(this.Resources.GetString(Resource.String.Yes), (sender, args) =>
							{
								_currentlyDrafting = true;
								ResetSquad();
								((BaseActivity)this.Activity).AddFragmentToStack(_draftFragment, "Draft");
							})
							.SetTitle(this.Resources.GetString(Resource.String.Warning));
					builder.Create();
					builder.Show();
				} 
				else
				{
					// With an empty squad the draft opens at once; the icon is refreshed the next
					// time UpdatePitch or PopulateData runs.
					_currentlyDrafting = true;
					((BaseActivity)this.Activity).AddFragmentToStack(_draftFragment, "Draft");
				}
			} 
			else 
			{		
				// Ending a draft also empties the squad and drops the drafted list, so pickers
				// offer all players again.
				var builder = new AlertDialog.Builder(this.Activity)
						.SetMessage(this.Resources.GetString(Resource.String.EndDraftingMessage))
						.SetPositiveButton(this.Resources.GetString(Resource.String.No), (sender, args) =>
							{})
						.SetNegativeButton(this.Resources.GetString(Resource.String.Yes), (sender, args) =>
							{
								_currentlyDrafting = false;
								ResetSquad();
								_draftPlayers = null;
							})
						.SetTitle(this.Resources.GetString(Resource.String.Warning));
				builder.Create();
				builder.Show();
			}
		}

		private void DraftFinished (List<Player> players)
		{
			// The list is only stored here; it takes effect the next time a player picker is
			// opened.
			_draftPlayers = players;
		}

		private void PlayerSelected (Player player, Squad.FieldSlots slot)
		{
			_squad.SetPlayer(slot, player);

			UpdatePitch();
		}

		void HandleTrashDrag(object sender, View.DragEventArgs e)
		{
			var evnt = e.Event;
			var draggedCardFragment = e.Event.LocalState as PitchCardFragment;

			switch (evnt.Action)
			{
				// Handling the start of the drag is what lets the trash receive the later Drop
				// event.
				case DragAction.Started:
					_trashImage.SetAlpha(250);
					e.Handled = true;
					break;

				case DragAction.Entered:
				case DragAction.Exited:
					break;

				case DragAction.Drop:
					// The dropped card's slot is found by value in the Cards map and its player is
					// cleared.
					var oldField = (from x in _pitchFragment.Cards where x.Value == draggedCardFragment select x.Key).FirstOrDefault();
					_squad.SetPlayer(oldField, null);
					UpdatePitch();
					e.Handled = true;
					break;

				case DragAction.Ended:
					_trashImage.SetAlpha(70);
					e.Handled = true;
					break;
			}
		}

		#endregion
	}
}
