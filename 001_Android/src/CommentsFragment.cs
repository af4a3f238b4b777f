/*
 * Lists the comments for one object, identified by an object id and a content type id, as rows
 * added to a vertical layout. LoadComments fetches the comments on a pool thread and, holding the
 * lock on _comments, passes each one to DisplayCommentOnce. DisplayCommentOnce skips ids that
 * already have a row and calls DisplayComment to inflate one. Each row fetches its username
 * separately on another pool thread and adds a clickable name when one comes back. While
 * _displayComments is false, which holds until OnCreateView has stored the inflater and container,
 * loads only collect comments.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Common;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace Android
{
    public class CommentsFragment : BaseFragment
    {
        /// <summary>
        /// Rows are appended here in the order comments arrive from the loads.
        /// </summary>
        private LinearLayout _detailLayout;
        private LayoutInflater _inflater;
        private ViewGroup _container;
        private Tuple<JObject, bool> _commentTreeData;
        private int _contentTypeId;
        private int _objectId;
        private bool _displayComments;
        private List<Comment> _comments = new List<Comment>();
        /// <summary>
        /// Ids of comments that already have a row; it is read and extended only while the lock on
        /// _comments is held.
        /// </summary>
        private List<int> _displayedComments = new List<int>();

        public CommentsFragment() { }

        public CommentsFragment(int objectId, int contentTypeId)
        {
            _contentTypeId = contentTypeId;
            _objectId = objectId;
            LoadComments();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.list_layout, container, false);
            _detailLayout = view.FindViewById<LinearLayout>(Resource.Id.detail_layout);
            _inflater = inflater;
            _container = container;
            _displayComments = true;
            LoadComments();
            return view;
        }

        public override void OnPause()
        {
            base.OnPause();
            // After this, DisplayCommentOnce treats every id as new, so a later load adds rows
            // again for comments seen before the pause.
            _displayedComments = new List<int>();
        }

        /// <summary>
        /// Runs on a pool thread and appends to the shared list under its lock, so comments from
        /// every load pile up in _comments.
        /// </summary>
        private void LoadComments()
        {
            ThreadPool.QueueUserWorkItem(
            async (o) => {
                foreach (var comment in await CommentService.GetComments(_objectId, _contentTypeId))
                {
                    lock (_comments)
                    {
                        _comments.Add(comment);
                        if (_displayComments)
                        {
                            DisplayCommentOnce(comment);
                        }
                    }
                }
            });
        }

        private void DisplayComment(Comment comment)
        {
            if (comment == null) { return; }
            // The row is built on the calling pool thread, which holds the lock; only the final
            // AddView is posted to the UI thread.
            var view = _inflater.Inflate(Resource.Layout.comment_row, _container, false);
            var voteText = view.FindViewById<FontedTextView>(Resource.Id.voteText);
            var contentText = view.FindViewById<FontedTextView>(Resource.Id.contentText);
            var layout = view.FindViewById<FontedTextView>(Resource.Id.layout);
            var usernameText = view.FindViewById<FontedTextView>(Resource.Id.usernameText);
            var reportText = view.FindViewById<FontedTextView>(Resource.Id.reportText);

            ThreadPool.QueueUserWorkItem(
            async (o) => {
                var username = await UserService.GetUsername(comment.User);
                // An empty name or a detached fragment leaves the username view as inflated, with
                // no text set and no click handler.
                if (string.IsNullOrWhiteSpace(username) || Activity == null)
                {
                    return;
                }
                Activity.RunOnUiThread(() => {
                    usernameText.Text = username;
                    usernameText.Clickable = true;
                    usernameText.Click += (s, e) => UsernameClicked(username);
                });
            });

            reportText.Click += (s, e) => ReportClicked(comment.Id);
            contentText.Text = comment.Content;
            voteText.Text = Humanize.GetPlusMinusDisplay(comment.VoteSum);
            voteText.SetTextColor(Humanize.GetPlusMinusColor(comment.VoteSum));

            // With no activity attached, the row is built but never added to the layout.
            if (Activity != null)
            {
                // Top-level comments (Indent 0) get no padding and the plain row color. Any other
                // indent, whatever its depth, gets the same 25-pixel left padding and the
                // highlight color, so replies show only one level in.
                if (comment.Indent == 0)
                {
                    layout.SetPadding(0, 0, 0, 0);
                    contentText.SetPadding(0, 0, 0, 0);
                    view.SetBackgroundColor(Activity.Resources.GetColor(Resource.Color.list_alternate_color));
                }
                else
                {
                    layout.SetPadding(25, 0, 0, 0);
                    contentText.SetPadding(25, 0, 0, 0);
                    view.SetBackgroundColor(Activity.Resources.GetColor(Resource.Color.list_alternate_color_highlight));
                }
                Activity.RunOnUiThread(() => _detailLayout.AddView(view));
            }
        }

        private void UsernameClicked(string username)
        {
            var baseActivity = Activity as BaseActivity;
            baseActivity.AddFragmentToStack(new ProfileFragment(username), "Profile");
        }

        private void ReportClicked(int commentId)
        {
            var baseActivity = Activity as BaseActivity;
            // The report targets the comment itself, using the comment content type from the
            // current game version rather than the object's type.
            baseActivity.AddFragmentToStack(new ReportFragment(commentId, ConfigurationManager.CurrentGameVersion.CommentContentTypeId), "Report");
        }

        /// <summary>
        /// Guards against adding a row twice for the same comment id; the check is a linear search
        /// through the ids shown so far, made under the lock on _comments that both loads take.
        /// </summary>
        private void DisplayCommentOnce(Comment comment)
        {
            if (_displayedComments.IndexOf(comment.Id) < 0)
            {
                _displayedComments.Add(comment.Id);
                DisplayComment(comment);
            }
        }
    }
}
