using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Common;
using Java.IO;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Extensions;

namespace Android
{
	/// <summary>
	/// One card on the squad pitch; it can be tapped, long-pressed, or dragged onto another card to
	/// raise Dragged.
	/// </summary>
	public class PitchCardFragment : BaseFragment
	{
		/// <summary>
		/// Pixel position on the pitch, applied in OnViewCreated and SetXY.
		/// </summary>
		public int X;
		public int Y;
		string _defaultPosition;
		Squad.FieldPlayer _fieldPlayer;
		FontedTextView _cardRating;
		FontedTextView _position;
		FontedTextView _chemistry;
		ImageView _cardBack;
		ImageView _clubImage;
		ImageView _nationImage;
		ImageView _portraitImage;
		public event EventHandler<EventArgs> CardClicked;
		public event EventHandler<EventArgs> CardLongClicked;
		/// <summary>
		/// Called with the dragged card first and the drop target second.
		/// </summary>
		public delegate void DragDelegate (PitchCardFragment oldCard, PitchCardFragment newCard);
		public DragDelegate Dragged;

		protected virtual void RaiseCardClicked (EventArgs e)
		{
			// Copied to a local so a handler removed on another thread cannot null it between
			// check and call.
			EventHandler<EventArgs> clicked = CardClicked;
			if (clicked != null)
				clicked (this, e);
		}

		protected virtual void RaiseCardLongClicked (EventArgs e)
		{
			EventHandler<EventArgs> clicked = CardLongClicked;
			if (clicked != null)
				clicked (this, e);
		}

		public string DefaultPosition 
		{
			set { _defaultPosition = value; }
			get { return _defaultPosition; }
		}

		public Squad.FieldPlayer FieldPlayer
		{
			set { _fieldPlayer = value; }
			get { return _fieldPlayer; }
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate (Resource.Layout.Pitch_Card_Fragment, container, false);
			_cardRating = view.FindViewById<FontedTextView> (Resource.Id.pitch_card_rating);
			_position = view.FindViewById<FontedTextView> (Resource.Id.pitch_card_position);
			_chemistry = view.FindViewById<FontedTextView> (Resource.Id.pitch_card_chemistry);
			_cardBack = view.FindViewById<ImageView> (Resource.Id.pitch_card_bg);
			_clubImage = view.FindViewById<ImageView> (Resource.Id.pitch_card_club);
			_nationImage = view.FindViewById<ImageView> (Resource.Id.pitch_card_nation);	
			_portraitImage = view.FindViewById<ImageView> (Resource.Id.pitch_card_portrait);

			PopulateData ();

			return view;
		}

		public override void OnViewCreated (View view, Bundle savedInstanceState)
		{
			base.OnViewCreated (view, savedInstanceState);
			// Position is applied after inflation, so X and Y must be set before the fragment is
			// added.
			View.SetX (X);
			View.SetY (Y);

			View.Clickable = true;
			View.Click += (sender, e) => 
			{
				RaiseCardClicked (e);
			};
			View.LongClick += (sender, e) => 
			{
				RaiseCardLongClicked (e);
			};
			// Drag begins on the first move event, and only for a card holding a player while
			// someone listens to Dragged; otherwise the event is left unhandled so click and long
			// click still fire.
			View.Touch += (sender, e) => 
			{
				if (e.Event.Action == MotionEventActions.Move)
				{
					if (FieldPlayer.Player != null && Dragged != null)
					{
						ClipData data = ClipData.NewPlainText("playerID", _fieldPlayer.Player.Id.ToString());
						View.DragShadowBuilder shadowBuilder = new View.DragShadowBuilder(View);
						// Passing this as local state lets every card's HandleDrag identify the
						// dragged card.
						View.StartDrag(data, shadowBuilder, this, 0);
				
						e.Handled = true;
						return;
					}
				}

				// to continue long click event
				e.Handled = false;
			};

			// set on drag listener
			View.Drag += HandleDrag;
		}

		void HandleDrag (object sender, View.DragEventArgs e)
		{
			// declare the drag event
			DragEvent de = e.Event;
			// a PitchCardFragment instance will be local state of dragging event
			PitchCardFragment draggablePitchCard = e.Event.LocalState as PitchCardFragment;
			// Every card gets every drag event; each must return true on Started or it receives no
			// later events, including Drop.
			switch (de.Action) 
			{
				case DragAction.Started:
					// check if this very card is being dragged
					if (this == draggablePitchCard) 
					{
						// if being dragged, set it invisible in its original place
						draggablePitchCard.View.Visibility = ViewStates.Invisible;
					} 
					else 
					{
						// if this card is not being dragged, make it look like target receiver by set white background to it and give is a border line
						var shape = new ShapeDrawable (new RectShape ());
						shape.Paint.Color = Android.Graphics.Color.White;
						// 70 of 255 alpha gives a faint outline marking drop targets.
						shape.Alpha = 70;
						shape.Paint.StrokeWidth = 10;
						shape.Paint.SetStyle (Paint.Style.Stroke);
						View.SetBackgroundDrawable (shape);
					}
					e.Handled = true;
					break;
				case DragAction.Entered:
				case DragAction.Exited:
					// nothing to do here, just let the system know we want to continue
					e.Handled = true;
					break;
				case DragAction.Drop:

					e.Handled = true;			
					// Dropping a card on itself also raises Dragged with the same card twice.
					if (Dragged != null)
						Dragged (draggablePitchCard, this);
					break;
				// Ended reaches every card, so all clear their target outline and the dragged card
				// becomes visible again.
				case DragAction.Ended:
					// check if this very card was being dragged
					if (this == draggablePitchCard) 
					{
						// if ended, the draggable card that was set invisible will be visible again
						draggablePitchCard.View.Visibility = ViewStates.Visible;
					}
					// set its background to null, "remove" target look
					View.SetBackgroundDrawable (null);
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// Needs FieldPlayer set before the view is created; an empty slot shows the card back and
		/// the default position name.
		/// </summary>
		public void PopulateData()
		{
			if (FieldPlayer.Player != null) {
				// The card background is looked up by level name, falling back to the plain card
				// drawable.
				_cardBack.Fit(FileManager.GetImageResource (Activity, string.Format("card_small_{0}", _fieldPlayer.Player.LevelImageName), Resource.Drawable.card));
				_cardRating.Text = _fieldPlayer.Player.Rating.ToString();
				_position.Text = _fieldPlayer.Position;
				_nationImage.Fit(_fieldPlayer.Player.Nation.FlagUrl);
				_clubImage.Fit(_fieldPlayer.Player.Club.CrestUrl);
				_portraitImage.Fit(_fieldPlayer.Player.PortraitImageURL, Resource.Drawable.placeholder);
				_chemistry.Text = string.Format("CHE: {0}", _fieldPlayer.Chemistry);
			} else {
				_cardBack.Fit(Resource.Drawable.card_back);
				_cardRating.Text = string.Empty;
				_position.Text = string.Empty;
				_nationImage.SetImageBitmap (null);
				_clubImage.SetImageBitmap (null);
				_portraitImage.SetImageBitmap (null);
				_chemistry.Text = DefaultPosition;
			}
		}

		public void SetXY(int x, int y)
		{
			X = x;
			Y = y;
			// Before the view exists only the fields are stored, to be applied in OnViewCreated.
			if (View != null) 
			{
				// Posted to the UI thread so this can be called from a background thread.
				Activity.RunOnUiThread (() => {
					View.SetX (X);
					View.SetY (Y);
					View.RequestLayout ();
				});
			}
		}
	}
}
