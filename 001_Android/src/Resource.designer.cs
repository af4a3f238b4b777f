// The app's resource ids, as Xamarin would generate them from Resources/. The numbers that the
// code passes directly (the report layout and its views, the Nexus row's name, the news colours
// and dialog root) are the ids of the named resources below.

namespace Android
{
	public partial class Resource
	{
		public partial class Attribute
		{
			public const int font = 0x7f010000;
		}

		public partial class Color
		{
			public const int accent = 0x7f070000;
			public const int alvenixBlue = 0x7f070001;
			public const int alvenixYellow = 0x7f070002;
			public const int appBlueColor = 0x7f070003;
			public const int appGrayColor = 0x7f070004;
			public const int Ash = 0x7f070005;
			public const int blue = 0x7f070006;
			public const int body_bg = 0x7f070007;
			public const int card = 0x7f070008;
			public const int card_darker = 0x7f070009;
			public const int darkgray = 0x7f07000a;
			public const int darkgray_header = 0x7f07000b;
			public const int darkgrey = 0x7f07000c;
			public const int DarkPrimaryColor = 0x7f07000d;
			public const int default_green = 0x7f07000e;
			public const int evenbackground = 0x7f07000f;
			public const int gray_light = 0x7f070010;
			public const int gray_line = 0x7f070011;
			public const int green = 0x7f070012;
			public const int inactive_text = 0x7f070013;
			public const int light_background = 0x7f070014;
			public const int lightgrey = 0x7f070015;
			public const int list_alternate_color = 0x7f070016;
			public const int list_alternate_color_highlight = 0x7f070017;
			public const int maingreen = 0x7f070018;
			public const int oddbackground = 0x7f070019;
			public const int orange = 0x7f07001a;
			public const int primary = 0x7f07001b;
			public const int Primary = 0x7f07001c;
			public const int primary_dark_material_light = 0x7f07001d;
			public const int PrimaryTextColor = 0x7f07001e;
			public const int red = 0x7f07001f;
			public const int Silver = 0x7f070020;
			public const int text_standard_color = 0x7f070021;
			public const int textmain = 0x7f070022;
			public const int unselected_text_color = 0x7f070023;
			public const int White = 0x7f070024;
			public const int white = 0x7f070025;
			public const int white_text = 0x7f070026;
			public const int refresh_blue = 0x7f07004e;
			public const int refresh_green = 0x7f07004f;
			public const int refresh_orange = 0x7f070050;
			public const int refresh_red = 0x7f070051;
		}

		public partial class Dimension
		{
			public const int squad_info_thumbnail_height = 0x7f080000;
		}

		public partial class Drawable
		{
			public const int ack = 0x7f020000;
			public const int button_text = 0x7f020001;
			public const int card = 0x7f020002;
			public const int card_back = 0x7f020003;
			public const int card_info = 0x7f020004;
			public const int character = 0x7f020005;
			public const int comments_icon = 0x7f020006;
			public const int cool_blue = 0x7f020007;
			public const int gold_pack = 0x7f020008;
			public const int help = 0x7f020009;
			public const int ic_action_filter_inuse = 0x7f02000a;
			public const int ic_action_filter_navigation = 0x7f02000b;
			public const int icon = 0x7f02000c;
			public const int icon_voted = 0x7f02000d;
			public const int level_left_generic_gold = 0x7f02000e;
			public const int level_right_generic_gold = 0x7f02000f;
			public const int menu_about_white = 0x7f020010;
			public const int menu_account = 0x7f020011;
			public const int menu_help = 0x7f020012;
			public const int menu_login = 0x7f020013;
			public const int menu_news = 0x7f020014;
			public const int menu_nexus = 0x7f020015;
			public const int menu_packopener = 0x7f020016;
			public const int menu_players = 0x7f020017;
			public const int menu_squadBuilder = 0x7f020018;
			public const int menu_squads = 0x7f020019;
			public const int menu_tax = 0x7f02001a;
			public const int nexus_darkgray = 0x7f02001b;
			public const int nexus_lightgray = 0x7f02001c;
			public const int packs_background = 0x7f02001d;
			public const int pay_full_locked = 0x7f02001e;
			public const int pay_full_unlocked = 0x7f02001f;
			public const int placeholder = 0x7f020020;
			public const int player_card_placeholder = 0x7f020021;
			public const int player_silhouette = 0x7f020022;
			public const int ps = 0x7f020023;
			public const int SplashAlvenix = 0x7f020024;
			public const int squadcompare = 0x7f020025;
			public const int trash = 0x7f020026;
			public const int voteButtonImage = 0x7f020027;
			public const int xb1 = 0x7f020028;
		}

		public partial class Id
		{
			public const int Home = 16908332;
			public const int AckImageView = 0x7f0b0000;
			public const int add_comment_button = 0x7f0b0001;
			public const int all_line = 0x7f0b0002;
			public const int all_tab = 0x7f0b0003;
			public const int allLine = 0x7f0b0004;
			public const int Attribute1 = 0x7f0b0005;
			public const int Attribute2 = 0x7f0b0006;
			public const int Attribute3 = 0x7f0b0007;
			public const int Attribute4 = 0x7f0b0008;
			public const int Attribute5 = 0x7f0b0009;
			public const int Attribute6 = 0x7f0b000a;
			public const int AttributesLayout = 0x7f0b000b;
			public const int btClearUsername1 = 0x7f0b000c;
			public const int btClearUsername2 = 0x7f0b000d;
			public const int btCompare = 0x7f0b000e;
			public const int btnSquadSave = 0x7f0b000f;
			public const int btnTermsAgree = 0x7f0b0010;
			public const int btnTermsTOS = 0x7f0b0011;
			public const int cancel = 0x7f0b0012;
			public const int CardBackground = 0x7f0b0013;
			public const int CardName = 0x7f0b0014;
			public const int CardPosition = 0x7f0b0015;
			public const int CardRating = 0x7f0b0016;
			public const int ChooseFormation = 0x7f0b0017;
			public const int ClubImage = 0x7f0b0018;
			public const int ClubText = 0x7f0b0019;
			public const int comment_list_item_comment = 0x7f0b001a;
			public const int comment_list_item_date = 0x7f0b001b;
			public const int comment_list_item_squad_name = 0x7f0b001c;
			public const int comment_list_item_total_votes = 0x7f0b001d;
			public const int commentsTab = 0x7f0b001e;
			public const int commentsTabLine = 0x7f0b001f;
			public const int content_frame = 0x7f0b0020;
			public const int contentText = 0x7f0b0021;
			public const int detail_layout = 0x7f0b0022;
			public const int detaillayout = 0x7f0b0023;
			public const int downvote_button = 0x7f0b0024;
			public const int draft_button = 0x7f0b0025;
			public const int DraftImage = 0x7f0b0026;
			public const int drawer_layout = 0x7f0b0027;
			public const int etSquadSaveName = 0x7f0b0028;
			public const int etUsername1 = 0x7f0b0029;
			public const int etUsername2 = 0x7f0b002a;
			public const int field = 0x7f0b002b;
			public const int filter_apply_button = 0x7f0b002c;
			public const int filter_button = 0x7f0b002d;
			public const int filter_clear_button = 0x7f0b002e;
			public const int filter_text = 0x7f0b002f;
			public const int firstRunSquadListImage = 0x7f0b0030;
			public const int firstRunSquadListOk = 0x7f0b0031;
			public const int forgotPassword = 0x7f0b0032;
			public const int FormationListview = 0x7f0b0033;
			public const int FormationText = 0x7f0b0034;
			public const int global_lookup = 0x7f0b0035;
			public const int HeadlineName = 0x7f0b0036;
			public const int helpImage = 0x7f0b0037;
			public const int helpLayout = 0x7f0b0038;
			public const int InfoAttributesList = 0x7f0b0039;
			public const int InformationLayout = 0x7f0b003a;
			public const int infoTab = 0x7f0b003b;
			public const int infoTabLine = 0x7f0b003c;
			public const int iStartSplash = 0x7f0b003d;
			public const int iStartTerms = 0x7f0b003e;
			public const int iv_item_icon = 0x7f0b003f;
			public const int ivPlayerClubImage = 0x7f0b0040;
			public const int ivPlayerNation = 0x7f0b0041;
			public const int ivPlayerPortrait = 0x7f0b0042;
			public const int ivSquadComments = 0x7f0b0043;
			public const int ivSquadUpvotes = 0x7f0b0044;
			public const int ivStartSplashImage = 0x7f0b0045;
			public const int layout = 0x7f0b0046;
			public const int LeagueText = 0x7f0b0047;
			public const int left_drawer = 0x7f0b0048;
			public const int linesLayout = 0x7f0b0049;
			public const int llCompareDetail = 0x7f0b004a;
			public const int llStartMain = 0x7f0b004b;
			public const int main_list = 0x7f0b004c;
			public const int main_list_card_layout = 0x7f0b004d;
			public const int main_scroll = 0x7f0b004e;
			public const int MainLayout = 0x7f0b004f;
			public const int MentalAttributesList = 0x7f0b0050;
			public const int menu_compare = 0x7f0b0051;
			public const int monthLine = 0x7f0b0052;
			public const int NationImage = 0x7f0b0053;
			public const int NationText = 0x7f0b0054;
			public const int news_item_author = 0x7f0b0055;
			public const int news_item_image = 0x7f0b0056;
			public const int news_item_publish_date = 0x7f0b0057;
			public const int news_item_title = 0x7f0b0058;
			public const int NewsListSwipeLayout = 0x7f0b0059;
			public const int newsListView = 0x7f0b005a;
			public const int nexus_list = 0x7f0b005b;
			public const int OnPitchCardsLayout = 0x7f0b005c;
			public const int OpenButton = 0x7f0b005d;
			public const int origin_line = 0x7f0b005e;
			public const int origin_tab = 0x7f0b005f;
			public const int reportCommentText = 0x7f0b0060;
			public const int PackBackground = 0x7f0b0061;
			public const int PackImage = 0x7f0b0062;
			public const int packs_text = 0x7f0b0063;
			public const int password = 0x7f0b0064;
			public const int passwordClearButton = 0x7f0b0065;
			public const int payImage = 0x7f0b0066;
			public const int PhysicalAttributesList = 0x7f0b0067;
			public const int pitch_card_bg = 0x7f0b0068;
			public const int pitch_card_chemistry = 0x7f0b0069;
			public const int pitch_card_club = 0x7f0b006a;
			public const int pitch_card_detail_view = 0x7f0b006b;
			public const int pitch_card_nation = 0x7f0b006c;
			public const int pitch_card_portrait = 0x7f0b006d;
			public const int reportSubmitButton = 0x7f0b006e;
			public const int pitch_card_position = 0x7f0b006f;
			public const int pitch_card_rating = 0x7f0b0070;
			public const int PitchLayout = 0x7f0b0071;
			public const int player_list = 0x7f0b0072;
			public const int player_list_swipe_refresh = 0x7f0b0073;
			public const int player_list_top_left = 0x7f0b0074;
			public const int playerContainer = 0x7f0b0075;
			public const int playerHeader = 0x7f0b0076;
			public const int PlayerPortrait = 0x7f0b0077;
			public const int PlayStationBandMax = 0x7f0b0078;
			public const int PlayStationBandMin = 0x7f0b0079;
			public const int PrivacyPolicy = 0x7f0b007a;
			public const int profile_comments_button = 0x7f0b007b;
			public const int profile_content_layout = 0x7f0b007c;
			public const int profile_header_layout = 0x7f0b007d;
			public const int profile_squads_button = 0x7f0b007e;
			public const int profile_username = 0x7f0b007f;
			public const int profile_username_type = 0x7f0b0080;
			public const int ps_line = 0x7f0b0081;
			public const int ps_tab = 0x7f0b0082;
			public const int nexusUsernameText = 0x7f0b0083;
			public const int rank_text = 0x7f0b0084;
			public const int rating_text = 0x7f0b0085;
			public const int RatingsAttributesList = 0x7f0b0086;
			public const int reportText = 0x7f0b0087;
			public const int ResetTeam = 0x7f0b0088;
			public const int resultClear = 0x7f0b0089;
			public const int resultEAGets = 0x7f0b008a;
			public const int resultInputValue = 0x7f0b008b;
			public const int resultSellFor = 0x7f0b008c;
			public const int resultYouGet = 0x7f0b008d;
			public const int revisionsLayout = 0x7f0b008e;
			public const int SaveSquad = 0x7f0b008f;
			public const int search_button = 0x7f0b0090;
			public const int signIn = 0x7f0b0091;
			public const int SkillAttributesList = 0x7f0b0092;
			public const int skillsTab = 0x7f0b0093;
			public const int skillsTabLine = 0x7f0b0094;
			public const int skuadVoteAmount = 0x7f0b0095;
			public const int squad_list_comment_image = 0x7f0b0096;
			public const int squad_list_comments_count = 0x7f0b0097;
			public const int squad_list_date_created = 0x7f0b0098;
			public const int squad_list_layout = 0x7f0b0099;
			public const int squad_list_name = 0x7f0b009a;
			public const int squad_list_vote_image = 0x7f0b009b;
			public const int squad_list_votes_count = 0x7f0b009c;
			public const int squadAddComment = 0x7f0b009d;
			public const int squadAllButton = 0x7f0b009e;
			public const int squadCommentsButton = 0x7f0b009f;
			public const int squadCommentsLine = 0x7f0b00a0;
			public const int squadDownvote = 0x7f0b00a1;
			public const int squadInfoButton = 0x7f0b00a2;
			public const int squadInfoLayout = 0x7f0b00a3;
			public const int SquadInfoLayout = 0x7f0b00a4;
			public const int squadInfoLine = 0x7f0b00a5;
			public const int squadLayout = 0x7f0b00a6;
			public const int squadListView = 0x7f0b00a7;
			public const int squadMonthButton = 0x7f0b00a8;
			public const int squadName = 0x7f0b00a9;
			public const int squadTodayButton = 0x7f0b00aa;
			public const int squadUpvote = 0x7f0b00ab;
			public const int squadWeekButton = 0x7f0b00ac;
			public const int StatsAttributesList = 0x7f0b00ad;
			public const int status = 0x7f0b00ae;
			public const int submitButton = 0x7f0b00af;
			public const int SupportLink = 0x7f0b00b0;
			public const int swipeContainer = 0x7f0b00b1;
			public const int TermsAndDisclaimer = 0x7f0b00b2;
			public const int title = 0x7f0b00b3;
			public const int todayLine = 0x7f0b00b4;
			public const int TrashImage = 0x7f0b00b5;
			public const int tv_item_title = 0x7f0b00b6;
			public const int tvDrawerHeaderStatus = 0x7f0b00b7;
			public const int tvDrawerHeaderUsername = 0x7f0b00b8;
			public const int tvPlayerClub = 0x7f0b00b9;
			public const int tvPlayerLeft = 0x7f0b00ba;
			public const int tvPlayerName = 0x7f0b00bb;
			public const int tvPlayerNation = 0x7f0b00bc;
			public const int tvPlayerPosition = 0x7f0b00bd;
			public const int tvPlayerRating = 0x7f0b00be;
			public const int tvPlayerRight = 0x7f0b00bf;
			public const int tvSquadCommentsCount = 0x7f0b00c0;
			public const int tvSquadCreated = 0x7f0b00c1;
			public const int tvSquadCreatedBy = 0x7f0b00c2;
			public const int tvSquadName = 0x7f0b00c3;
			public const int tvSquadUpvotesCount = 0x7f0b00c4;
			public const int tvSquadUsername = 0x7f0b00c5;
			public const int upvote_button = 0x7f0b00c6;
			public const int username = 0x7f0b00c7;
			public const int username_input = 0x7f0b00c8;
			public const int usernameClearButton = 0x7f0b00c9;
			public const int usernameText = 0x7f0b00ca;
			public const int vote_amount = 0x7f0b00cb;
			public const int voteText = 0x7f0b00cc;
			public const int weekLine = 0x7f0b00cd;
			public const int xblive_line = 0x7f0b00ce;
			public const int xblive_tab = 0x7f0b00cf;
			public const int XboxBandMax = 0x7f0b00d0;
			public const int XboxBandMin = 0x7f0b00d1;
			public const int reportSpamButton = 0x7f0b010c;
			public const int reportHarrassmentButton = 0x7f0b010d;
			public const int reportOtherButton = 0x7f0b010e;
			public const int newsDialogLayout = 0x7f0b0134;
		}

		public partial class Layout
		{
			public const int AboutLayout = 0x7f030000;
			public const int add_comment_layout = 0x7f030001;
			public const int Card_List = 0x7f030002;
			public const int Comment_List_Item_Small = 0x7f030003;
			public const int comment_row = 0x7f030004;
			public const int DraftView = 0x7f030005;
			public const int drawer_header = 0x7f030006;
			public const int DrawerItem = 0x7f030007;
			public const int DrawerItemAdFree = 0x7f030008;
			public const int first_run_pitch = 0x7f030009;
			public const int FirstRunMessageLayout = 0x7f03000a;
			public const int FirstRunSquadList = 0x7f03000b;
			public const int formation_list = 0x7f03000c;
			public const int formation_row_item = 0x7f03000d;
			public const int fragment_playerlist = 0x7f03000e;
			public const int help = 0x7f03000f;
			public const int HelpSupportLayout = 0x7f030010;
			public const int list_layout = 0x7f030011;
			public const int Main = 0x7f030012;
			public const int Main_List = 0x7f030013;
			public const int News_List_Item = 0x7f030014;
			public const int NewsListFragmentLayout = 0x7f030015;
			public const int NexusCompare = 0x7f030016;
			public const int NexusListRow = 0x7f030017;
			public const int NexusListView = 0x7f030018;
			public const int nexusplayer = 0x7f030019;
			public const int PackOpenerFragmentLayout = 0x7f03001a;
			public const int Pitch_Card_Fragment = 0x7f03001b;
			public const int PitchFragmentLayout = 0x7f03001c;
			public const int player_filter_layout = 0x7f03001d;
			public const int PlayerFragment = 0x7f03001e;
			public const int PlayerHeaderFragment = 0x7f03001f;
			public const int PlayerInfoFragment = 0x7f030020;
			public const int PlayerListItemLayout = 0x7f030021;
			public const int PlayerSkillsFragment = 0x7f030022;
			public const int Profile_Fragment = 0x7f030023;
			public const int SignInFragment = 0x7f030024;
			public const int squad_info = 0x7f030025;
			public const int Squad_List_Item = 0x7f030026;
			public const int SquadBuilderFragment = 0x7f030027;
			public const int SquadLayout = 0x7f030028;
			public const int SquadListItemLayout = 0x7f030029;
			public const int SquadListLayout = 0x7f03002a;
			public const int SquadSaveFragment = 0x7f03002b;
			public const int StartLayout = 0x7f03002c;
			public const int TaxLayout = 0x7f03002d;
			public const int report_layout = 0x7f030036;
		}

		public partial class Menu
		{
			public const int ncmenu = 0x7f0c0000;
			public const int news_menu = 0x7f0c0001;
			public const int NexusMenu = 0x7f0c0002;
			public const int player_list_menu = 0x7f0c0003;
			public const int PlayerFragmentMenu = 0x7f0c0004;
			public const int SquadBuilderMenu = 0x7f0c0005;
			public const int SquadMenu = 0x7f0c0006;
		}

		public partial class String
		{
			public const int AndroidMustLogin = 0x7f060000;
			public const int AndroidMustLoginTitle = 0x7f060001;
			public const int AndroidOkLogin = 0x7f060002;
			public const int Cancel = 0x7f060003;
			public const int EndDraftingMessage = 0x7f060004;
			public const int must_sign_in_to_comment = 0x7f060005;
			public const int No = 0x7f060006;
			public const int ok = 0x7f060007;
			public const int ResetSquadMessage = 0x7f060008;
			public const int sign_in_requred = 0x7f060009;
			public const int squads_recent_cell_by = 0x7f06000a;
			public const int StartDraftingMessage = 0x7f06000b;
			public const int Warning = 0x7f06000c;
			public const int Yes = 0x7f06000d;
			public const int zero = 0x7f06000e;
		}

		public partial class Style
		{
			public const int FilterDetailDialogTheme = 0x7f090000;
			public const int HelpDialogStyle = 0x7f090001;
			public const int no_background_dialog = 0x7f090002;
			public const int Theme_Transparent = 0x7f090003;
		}

		public partial class Styleable
		{
			public static int[] CustomFonts = new int[] { Attribute.font };
			public const int CustomFonts_font = 0;
		}
	}
}
