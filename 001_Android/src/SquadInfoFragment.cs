/*
 * Builds a squad summary screen by adding label and value rows, created in code, to a LinearLayout
 * inflated from the squad_info layout. LoadData adds the rows top to bottom through CreateRow,
 * whose shared counter alternates row backgrounds, and fills each row with AddText, AddSkill or
 * AddImageText. The PlayStation and Xbox prices and the creator's username are fetched on
 * thread-pool threads. They are written into rows already on screen by switching back to the UI
 * thread, and only while the fragment still has an Activity. The report, created and author rows
 * appear only for squads with a non-default Created date.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Common;
using Android.Views.InputMethods;
using Android.Extensions;
using Java.Security;
using System.Threading;

namespace Android
{
    public class SquadInfoFragment : BaseFragment
    {
        /// <summary>
        /// LoadData dereferences this, so the fragment must be built with the one-argument
        /// constructor before its view is created.
        /// </summary>
        private Squad _squad;
        private LinearLayout _detailLayout;
        /// <summary>
        /// Counts the rows made by CreateRow over the fragment's life; whether it is odd or even
        /// picks each row's background.
        /// </summary>
        int _rowCount;

        public SquadInfoFragment() {}

        public SquadInfoFragment(Squad squad)
        {
            _squad = squad;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.squad_info, container, false);
            _detailLayout = view.FindViewById<LinearLayout>(Resource.Id.SquadInfoLayout);

            LoadData();

            return view;
        }

        /// <summary>
        /// Rows appear in the order they are added here, and striping follows the order of the
        /// CreateRow calls. Chemistry is row 1 (odd color) and rating is row 2 (even). When the
        /// report row is absent, the colors of every row after it shift.
        /// </summary>
        private void LoadData()
        {
            var chemRow = CreateRow();
            AddText(chemRow, "Chemistry");
            AddText(chemRow, _squad.Chemistry.ToString(), true, 2.8f);
            _detailLayout.AddView(chemRow);

            var ratingRow = CreateRow();
            AddText(ratingRow, "Squad Rating");
            AddText(ratingRow, string.Format("{0} ({1}☆)", _squad.Rating, _squad.StarRating), true, 3);
            _detailLayout.AddView(ratingRow);

            var psRow = CreateRow();
            AddImageText(psRow, Resource.Drawable.ps, "PS");

            // The PS row is added at once with only its icon and label; the price text is appended
            // to the end of the row when the request finishes.
            ThreadPool.QueueUserWorkItem(async o =>
            {
                var price = await _squad.GetSquadPlaystationPrice();
                
                // Activity is null once the fragment is detached, so a late result is dropped
                // instead of touching views that are no longer shown.
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        AddText(psRow, Humanize.GetShortenedNumericDisplay(price), true, 2);
                    });
                }
            });

            _detailLayout.AddView(psRow);
                
            var xboxRow = CreateRow();
            AddImageText(xboxRow, Resource.Drawable.xb1, "XB");

            ThreadPool.QueueUserWorkItem(async o =>
            {    
                var price = await _squad.GetSquadXboxPrice();

                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        AddText(xboxRow, Humanize.GetShortenedNumericDisplay(price), true, 1.8f);
                    });
                }
            });

            _detailLayout.AddView(xboxRow);

            var skillRow = CreateRow();
            AddSkill(skillRow, "Attack", _squad.AttackPositionsAverageRating);
            AddSkill(skillRow, "Midfield", _squad.MidfieldPositionsAverageRating);
            AddSkill(skillRow, "Defense", _squad.DefensePositionsAverageRating);
            _detailLayout.AddView(skillRow);

            // A default DateTime marks a squad with no creation date, and such squads get no
            // report row.
            if (_squad.Created != new DateTime())
            {
                var reportRow = CreateRow();
                var reportText = AddText(reportRow, "Report This Squad");
                reportText.Gravity = GravityFlags.Center;
                reportRow.Clickable = true;
                reportRow.Click += (sender, e) =>
                {
                    var activity = Activity as BaseActivity;

                    ReportFragment f = new ReportFragment(_squad.Id, ConfigurationManager.CurrentGameVersion.SquadContentTypeId);
                    activity.AddFragmentToStack(f, "Report");
                };
                _detailLayout.AddView(reportRow);
            }

            var averageHeadingRow = CreateRow();
            AddText(averageHeadingRow, "Averages", false, 1);
            _detailLayout.AddView(averageHeadingRow);

            var averageRow = CreateRow();
            AddSkill(averageRow, "PAC", _squad.AveragePace);
            AddSkill(averageRow, "SHO", _squad.AverageShooting);
            AddSkill(averageRow, "PAS", _squad.AveragePassing);
            _detailLayout.AddView(averageRow);

            var averageRow2 = CreateRow();
            AddSkill(averageRow2, "DRI", _squad.AverageDribbling);
            AddSkill(averageRow2, "DEF", _squad.AverageDefending);
            AddSkill(averageRow2, "PHY", _squad.AveragePhysical);
            _detailLayout.AddView(averageRow2);

            if (_squad.Created != new DateTime())
            {
                var createdRow = CreateRow();
                AddText(createdRow, "Created");
                AddText(createdRow, Humanize.GetRelativeTime(_squad.Created), true, 1.5f);
                _detailLayout.AddView(createdRow);

                var byRow = CreateRow();
                AddText(byRow, "By");
                // Starts empty and is filled by the username lookup below, or set to Anonymous
                // when the squad has no user.
                var usernameText = AddText(byRow, string.Empty, true, 1.3f);

                if (_squad.User.HasValue)
                {      
                    ThreadPool.QueueUserWorkItem(async o =>
                    {
                        var username = await UserService.GetUsername(_squad.User.Value);

                        // An empty username leaves the text blank and the row not clickable, and
                        // no profile lookup is made.
                        if (username != string.Empty)
                        {
                            var profile = await UserService.GetProfile(username);

                            if (Activity != null)
                            {
                                Activity.RunOnUiThread(() =>
                                {
                                    usernameText.Text = username;

                                    // Only a found profile turns the name blue and makes the row
                                    // open that user's ProfileFragment. Without one, the name
                                    // keeps its gray color and the row does nothing on tap.
                                    if (profile != null)
                                    {
                                        usernameText.SetTextColor(Resources.GetColor(Resource.Color.appBlueColor));
                                        byRow.Clickable = true;

                                        byRow.Click += (sender, e) =>
                                        {
                                            var activity = Activity as BaseActivity;

                                            ProfileFragment f = new ProfileFragment(username);
                                            activity.AddFragmentToStack(f, "Profile");
                                        };
                                    }
                                });
                            }
                        }
                    });
                }
                else
                {
                    usernameText.Text = "Anonymous";
                    usernameText.SetTextColor(Resources.GetColor(Resource.Color.appGrayColor));
                }

                _detailLayout.AddView(byRow);
            }
        }

        /// <summary>
        /// Each call advances _rowCount before it picks a color, so an even count gives
        /// evenbackground and an odd count gives oddbackground. The row spans the full width with
        /// 15 pixels of padding at top and bottom.
        /// </summary>
        private LinearLayout CreateRow()
        {
            _rowCount++;

            var layout = new LinearLayout(Activity);
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layout.SetPadding(0, 15, 0, 15);

            if (_rowCount % 2 == 0) layout.SetBackgroundColor(Resources.GetColor(Resource.Color.evenbackground));
            else layout.SetBackgroundColor(Resources.GetColor(Resource.Color.oddbackground));

            return layout;
        }

        /// <summary>
        /// Adds one cell holding a bold gray label, an 80 by 80 box that shows the value on a
        /// background from Humanize.GetStatColor, and an empty TextView of weight 5 that takes up
        /// leftover space. Each cell has match-parent width and weight 1, so three calls split a
        /// row into equal thirds.
        /// </summary>
        private void AddSkill(LinearLayout layout, string label, int value)
        {
            LinearLayout itemLayout = new LinearLayout(Activity);
            itemLayout.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1)
            {
                Gravity = GravityFlags.Left
            };
            itemLayout.SetPadding(10, 15, 20, 15);

            var statText = new TextView(Activity);
            statText.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            {
                Gravity = GravityFlags.Left
            };
            statText.Text = label;
            statText.TextSize = 16;
            statText.SetLines(1);
            statText.SetTypeface(null, TypefaceStyle.Bold);

            statText.SetPadding(5, 0, 0, 25);
            statText.SetTextColor(Resources.GetColor(Resource.Color.appGrayColor));

            var ratingText = new TextView(Activity);
            ratingText.LayoutParameters = new LinearLayout.LayoutParams(80, 80)
            {
                Gravity = GravityFlags.Left
            };
            ratingText.Text = value.ToString();
            ratingText.TextSize = 16;
            ratingText.Gravity = GravityFlags.Center;
            // The final size depends on the digit count through GetTextSize, so longer numbers
            // still fit the fixed 80-pixel box.
            ratingText.TextSize = GetTextSize(value);

            statText.SetPadding(0, 0, 25, 25);
            ratingText.SetTextColor(Resources.GetColor(Resource.Color.oddbackground));
            ratingText.SetBackgroundColor(Humanize.GetStatColor(value));

            itemLayout.AddView(statText);
            itemLayout.AddView(ratingText);

            var emptyText = new TextView(Activity);
            emptyText.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 5);
            itemLayout.AddView(emptyText);

            layout.AddView(itemLayout);
        }

        /// <summary>
        /// Creates a 16 sp gray label with 25 pixels of side and bottom padding and appends it to
        /// the layout with the given weight. It returns the label so that callers can restyle it or
        /// fill it later. When the fragment has no Activity or the layout is null, nothing is added
        /// and null is returned.
        /// </summary>
        private TextView AddText(LinearLayout layout, string label, bool bold = false, float weight = 1)
        {
            TextView text = null;

            if (Activity != null && layout != null)
            {
                text = new TextView(Activity);
                var layoutparams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, weight);
                layoutparams.Gravity = GravityFlags.Left;
                text.LayoutParameters = layoutparams;
                text.Text = label;
                text.TextSize = 16;

                if (bold)
                    text.SetTypeface(null, TypefaceStyle.Bold);

                text.SetPadding(25, 0, 25, 25);
                text.SetTextColor(Resources.GetColor(Resource.Color.appGrayColor));

                layout.AddView(text);
            }

            return text;
        }

        /// <summary>
        /// Adds a wrapper of weight 1 holding an icon, at least squad_info_thumbnail_height on each
        /// side, followed by a short label of weight 0.5. The row's value text, added later, comes
        /// after this wrapper.
        /// </summary>
        private void AddImageText(LinearLayout layout, int imageId, string text)
        {
            var image = new ImageView(Activity);       
            
            // GetDimension returns the size in pixels as a float, and Convert.ToInt32 rounds it to
            // the nearest whole pixel.
            var sizeOfImage = Convert.ToInt32(Resources.GetDimension(Resource.Dimension.squad_info_thumbnail_height));
            image.SetMinimumHeight(sizeOfImage);
            image.SetMinimumWidth(sizeOfImage);
            image.SetPadding(25, 0, 0, 25);
            image.Fit(imageId);         
           
            var linearLayoutWrapper = new LinearLayout(Activity);
            linearLayoutWrapper.LayoutParameters = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1);       
            linearLayoutWrapper.AddView(image);

            AddText(linearLayoutWrapper, text, false, 0.5f);

            layout.AddView(linearLayoutWrapper);
        }

        /// <summary>
        /// Picks a font size from the value's size: 5 gives 24, 85 gives 20, 450 gives 14, and 1000
        /// or more gives 12.
        /// </summary>
        private int GetTextSize(int stat)
        {
            if (stat > 999) return 12;
            if (stat > 99) return 14;
            if (stat > 9) return 20;
            return 24;
        }

    }
}
