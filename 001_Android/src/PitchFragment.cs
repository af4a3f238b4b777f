/*
 * Lays out a squad on a football pitch: one card fragment per field slot, placed from the
 * formation's fractional offsets, with coloured lines between linked slots that show their
 * chemistry. OnCreateView builds the Cards map and adds each card to the pitch layout.
 * OnViewCreated then calls PopulateData, which draws the lines, invalidates the view and places
 * the cards. Clicks, long clicks and drags on a card are forwarded through this fragment's own
 * events and DragFinished, tagged with the card's slot. Without a squad, a new Squad with
 * Formation3412 is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Common;

using Fragment = Android.Support.V4.App.Fragment;

namespace Android
{
    public class PitchFragment : BaseFragment
    {
        public Squad CurrentSquad;
        /// <summary>
        /// Keyed by slot; OnCreateView empties it and adds every slot, so recreating the view on the
        /// same instance builds a fresh set.
        /// </summary>
        public Dictionary<Squad.FieldSlots, PitchCardFragment> Cards = new Dictionary<Squad.FieldSlots, PitchCardFragment> ();
        /// <summary>
        /// Pitch size in pixels is the full screen width by 95% of the screen height, for example
        /// 1080 by 1824 on a 1080 by 1920 screen. It matches the size ChemistryLine computes.
        /// </summary>
        private int PitchWidth;
        private int PitchHeight;
        private RelativeLayout _pitchLayout;
        private RelativeLayout _linesLayout;
        private ImageView _field;

        /// <summary>
        /// This is read when each card is generated, so it must be set before the view is created
        /// to reach the cards.
        /// </summary>
        public DragDelegate DragFinished;

        public PitchFragment ()
        {
        }

        public PitchFragment (Squad squad)
        {
            CurrentSquad = squad;
        }


        public event EventHandler<CardClickedEventArgs> CardClicked;

        protected virtual void RaiseCardClicked (CardClickedEventArgs e)
        {
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a call on null.
            EventHandler<CardClickedEventArgs> handler = CardClicked;
            if (handler != null)
                handler (this, e);
        }

        public event EventHandler<CardClickedEventArgs> CardLongClicked;

        protected virtual void RaiseCardLongClicked (CardClickedEventArgs e)
        {
            EventHandler<CardClickedEventArgs> handler = CardLongClicked;
            if (handler != null)
                handler (this, e);
        }



        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate (Resource.Layout.PitchFragmentLayout, container, false);
            _pitchLayout = v.FindViewById<RelativeLayout> (Resource.Id.PitchLayout);
            _linesLayout = v.FindViewById<RelativeLayout> (Resource.Id.linesLayout);
            _field = v.FindViewById<ImageView> (Resource.Id.field);

            PitchWidth = Resources.DisplayMetrics.WidthPixels;
            PitchHeight = Convert.ToInt32 (Resources.DisplayMetrics.HeightPixels * .95);

            if (CurrentSquad == null)
                CurrentSquad = new Squad (new Formation3412 ());

            Cards.Clear ();
            Cards.Add (Squad.FieldSlots.ONE, GeneratePitchCardFragment (Squad.FieldSlots.ONE));
            Cards.Add (Squad.FieldSlots.TWO, GeneratePitchCardFragment (Squad.FieldSlots.TWO));
            Cards.Add (Squad.FieldSlots.THREE, GeneratePitchCardFragment (Squad.FieldSlots.THREE));
            Cards.Add (Squad.FieldSlots.FOUR, GeneratePitchCardFragment (Squad.FieldSlots.FOUR));
            Cards.Add (Squad.FieldSlots.FIVE, GeneratePitchCardFragment (Squad.FieldSlots.FIVE));
            Cards.Add (Squad.FieldSlots.SIX, GeneratePitchCardFragment (Squad.FieldSlots.SIX));
            Cards.Add (Squad.FieldSlots.SEVEN, GeneratePitchCardFragment (Squad.FieldSlots.SEVEN));
            Cards.Add (Squad.FieldSlots.EIGHT, GeneratePitchCardFragment (Squad.FieldSlots.EIGHT));
            Cards.Add (Squad.FieldSlots.NINE, GeneratePitchCardFragment (Squad.FieldSlots.NINE));
            Cards.Add (Squad.FieldSlots.TEN, GeneratePitchCardFragment (Squad.FieldSlots.TEN));
            Cards.Add (Squad.FieldSlots.ELEVEN, GeneratePitchCardFragment (Squad.FieldSlots.ELEVEN));

            Cards.Values.ToList ().ForEach (x => {
                // Each card goes in its own transaction on the activity's fragment manager, into
                // the PitchLayout container of this view.
                Activity.SupportFragmentManager.BeginTransaction ().Add (Resource.Id.PitchLayout, x).Commit ();
            });

            // FitXy stretches the field image to the layout's exact size and ignores its aspect
            // ratio.
            _field.SetScaleType (ImageView.ScaleType.FitXy);
            return v;
        }

        public override void OnViewCreated (View view, Bundle savedInstanceState)
        {
            base.OnViewCreated (view, savedInstanceState);
            PopulateData ();
        }

        private PitchCardFragment GeneratePitchCardFragment (Squad.FieldSlots slot)
        {
            var fragment = new PitchCardFragment ();
            fragment.FieldPlayer = CurrentSquad.Field [slot];
            // Each handler captures its slot, so the re-raised event reports which slot was
            // clicked rather than which card.
            fragment.CardClicked += (sender, e) => {
                RaiseCardClicked(new CardClickedEventArgs(slot));
            };
            fragment.CardLongClicked += (sender, e) => {
                RaiseCardLongClicked(new CardClickedEventArgs(slot));
            };
            if (DragFinished != null)
                fragment.Dragged = (oldCard, newCard) => {
                    DragFinished (oldCard, newCard);
                };
            if (CurrentSquad != null && CurrentSquad.Formation != null) {
                fragment.DefaultPosition = CurrentSquad.Formation.Positions[slot];
            }

            return fragment;
        }

        public void PopulateData ()
        {
            // Lines are placed from the formation offsets, not from card positions, so drawing
            // them before the cards move does not change where they appear.
            DrawChemistryLines ();
            Activity.RunOnUiThread (() => View.Invalidate ());
            DrawFormation ();
        }

        public void DrawChemistryLines ()
        {
            float xOffset = ConvertDpToPixels(25);
            float yOffset = ConvertDpToPixels(45);
            // Cards is indexed by every Squad.FieldSlots value, and so are the formation's Links
            // and Offsets, so each needs an entry for every value.
            foreach (Squad.FieldSlots slot in Enum.GetValues(typeof(Squad.FieldSlots)).Cast<Squad.FieldSlots>()) {
                var pCard = Cards [slot];
                // One line is added per link listed for this slot; each is a separate pitch-sized
                // view in the lines layout.
                foreach (Squad.FieldSlots linkedPlayerSlot in CurrentSquad.Formation.Links[slot]) {
                    var linkedPlayerCard = Cards [linkedPlayerSlot];
                    // decide line color
                    var color = Color.Red;
                    // Chemistry 3 gives bright green, 2 gives a darker green and 1 gives orange;
                    // any other value keeps the red default.
                    switch (Formation.GetLinkChemistry(pCard.FieldPlayer.Player, linkedPlayerCard.FieldPlayer.Player))
                    {
                        case 3:
                            color = new Color (6, 255, 0);
                            break;
                        case 2:
                            color = new Color (5, 207, 0);
                            break;
                        case 1:
                            color = new Color (225, 148, 0);
                            break;
                    }

					float[] sourceOffset = CurrentSquad.Formation.Offsets [slot];
					// Offsets are fractions of the pitch. Each line end shifts left by 7% of the
					// width, then right by 25 dp and down by 45 dp. For example, offset 0.5 on a
					// 1080 pixel width gives 0.43 × 1080 = 464.4, which rounds to 464; adding 75
					// at density 3 gives 539.
					int sourceX = Convert.ToInt32((sourceOffset[0] - 0.07) * PitchWidth);
					int sourceY = Convert.ToInt32(sourceOffset[1] * PitchHeight);
					float[] targetOffset = CurrentSquad.Formation.Offsets [linkedPlayerSlot];
					int targetX = Convert.ToInt32((targetOffset[0] - 0.07) * PitchWidth);
					int targetY = Convert.ToInt32(targetOffset[1] * PitchHeight);
					ChemistryLine line = new ChemistryLine (Activity,sourceX + xOffset, sourceY + yOffset, targetX + xOffset, targetY + yOffset, color);
					_linesLayout.AddView (line);
                }
            }
        }

        private float ConvertPixelsToDp (float px)
        {
            float dp = px / this.Resources.DisplayMetrics.Density;
            return dp;
        }

        private float ConvertDpToPixels (float dp)
        {
            // Density is pixels per dp, so 25 dp at density 3.0 is 75 pixels.
            float px = dp * this.Resources.DisplayMetrics.Density;
            return px;
        }

        public void DrawFormation ()
        {
            foreach(Squad.FieldSlots slot in Enum.GetValues(typeof(Squad.FieldSlots)).Cast<Squad.FieldSlots>()) {
                var card = Cards[slot];
                if (card.View != null) {
                    // HACK force UI refresh
                    card.View.Visibility = ViewStates.Invisible;
                    card.View.Visibility = ViewStates.Visible;
                }
                float[] offset = CurrentSquad.Formation.Offsets [slot];
                // Cards shift left by 9.5% of the width, further than the lines' 7%. Offset 0.5 at
                // 1080 pixels puts the card at 437, while its lines start at 539 after the dp
                // shift.
                card.X = Convert.ToInt32((offset [0] - 0.095) * PitchWidth);
                card.Y = Convert.ToInt32((offset [1]) * PitchHeight);
                card.SetXY (card.X, card.Y);
            }
        }

        /// <summary>
        /// Carries the slot of the card that was clicked or long-clicked.
        /// </summary>
        public class CardClickedEventArgs : EventArgs
        {
            public CardClickedEventArgs (Squad.FieldSlots slot)
            {
                Slot = slot;
            }

            public Squad.FieldSlots Slot { get; set; }
        }

        public delegate void DragDelegate(PitchCardFragment oldCard, PitchCardFragment newCard);
    }
}
