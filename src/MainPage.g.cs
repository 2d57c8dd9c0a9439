// What the phone's build generates from MainPage.xaml: a field per named element, filled by
// InitializeComponent once the XAML is loaded.
namespace SecretsOfTheOcean
{
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.Image Background;
        internal System.Windows.Controls.Canvas GameCanvas;
        internal System.Windows.Shapes.Path Path_0;
        internal System.Windows.Shapes.Path Path_1;
        internal System.Windows.Shapes.Path Path_2;
        internal System.Windows.Shapes.Path Path_3;
        internal System.Windows.Shapes.Path Path_4;
        internal System.Windows.Shapes.Path Path_5;
        internal System.Windows.Shapes.Path Path_6;
        internal System.Windows.Shapes.Path Path_7;
        internal System.Windows.Shapes.Path Path_8;
        internal System.Windows.Shapes.Path Path_9;
        internal System.Windows.Shapes.Path Path_10;
        internal System.Windows.Shapes.Path Path_11;
        internal System.Windows.Shapes.Path Path_12;
        internal System.Windows.Shapes.Path Path_13;
        internal System.Windows.Shapes.Path Path_14;
        internal System.Windows.Shapes.Path Path_15;
        internal System.Windows.Shapes.Path Path_16;
        internal System.Windows.Shapes.Path Path_17;
        internal System.Windows.Shapes.Path Path_18;
        internal System.Windows.Shapes.Path Path_19;
        internal System.Windows.Shapes.Path Path_20;
        internal System.Windows.Shapes.Path Path_21;
        internal System.Windows.Shapes.Path Path_22;
        internal System.Windows.Shapes.Path Path_23;
        internal System.Windows.Shapes.Path Path_24;
        internal System.Windows.Shapes.Path Path_25;
        internal System.Windows.Shapes.Path Path_26;
        internal System.Windows.Shapes.Path Path_27;
        internal System.Windows.Shapes.Path Path_28;
        internal System.Windows.Shapes.Path Path_29;
        internal System.Windows.Shapes.Path Path_30;
        internal System.Windows.Shapes.Path Path_31;
        internal System.Windows.Shapes.Path Path_32;
        internal System.Windows.Shapes.Path Path_33;
        internal System.Windows.Shapes.Path Path_34;
        internal System.Windows.Shapes.Path Path_35;
        internal System.Windows.Shapes.Path Path_36;
        internal System.Windows.Shapes.Path Path_37;
        internal System.Windows.Shapes.Path Path_38;
        internal System.Windows.Shapes.Path Path_39;
        internal System.Windows.Shapes.Path Path_40;
        internal System.Windows.Shapes.Path Path_43;
        internal System.Windows.Shapes.Path Path0;
        internal System.Windows.Shapes.Path Path_Arm;
        internal System.Windows.Controls.TextBlock ScoreLabel;
        internal System.Windows.Controls.Button LeftButton;
        internal System.Windows.Controls.Button RightButton;
        internal System.Windows.Controls.Button GameButton;
        internal System.Windows.Controls.Button SoundButton;
        internal System.Windows.Controls.Button ScreenButton;

        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SecretsOfTheOcean;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.Background = ((System.Windows.Controls.Image)(this.FindName("Background")));
            this.GameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("GameCanvas")));
            this.Path_0 = ((System.Windows.Shapes.Path)(this.FindName("Path_0")));
            this.Path_1 = ((System.Windows.Shapes.Path)(this.FindName("Path_1")));
            this.Path_2 = ((System.Windows.Shapes.Path)(this.FindName("Path_2")));
            this.Path_3 = ((System.Windows.Shapes.Path)(this.FindName("Path_3")));
            this.Path_4 = ((System.Windows.Shapes.Path)(this.FindName("Path_4")));
            this.Path_5 = ((System.Windows.Shapes.Path)(this.FindName("Path_5")));
            this.Path_6 = ((System.Windows.Shapes.Path)(this.FindName("Path_6")));
            this.Path_7 = ((System.Windows.Shapes.Path)(this.FindName("Path_7")));
            this.Path_8 = ((System.Windows.Shapes.Path)(this.FindName("Path_8")));
            this.Path_9 = ((System.Windows.Shapes.Path)(this.FindName("Path_9")));
            this.Path_10 = ((System.Windows.Shapes.Path)(this.FindName("Path_10")));
            this.Path_11 = ((System.Windows.Shapes.Path)(this.FindName("Path_11")));
            this.Path_12 = ((System.Windows.Shapes.Path)(this.FindName("Path_12")));
            this.Path_13 = ((System.Windows.Shapes.Path)(this.FindName("Path_13")));
            this.Path_14 = ((System.Windows.Shapes.Path)(this.FindName("Path_14")));
            this.Path_15 = ((System.Windows.Shapes.Path)(this.FindName("Path_15")));
            this.Path_16 = ((System.Windows.Shapes.Path)(this.FindName("Path_16")));
            this.Path_17 = ((System.Windows.Shapes.Path)(this.FindName("Path_17")));
            this.Path_18 = ((System.Windows.Shapes.Path)(this.FindName("Path_18")));
            this.Path_19 = ((System.Windows.Shapes.Path)(this.FindName("Path_19")));
            this.Path_20 = ((System.Windows.Shapes.Path)(this.FindName("Path_20")));
            this.Path_21 = ((System.Windows.Shapes.Path)(this.FindName("Path_21")));
            this.Path_22 = ((System.Windows.Shapes.Path)(this.FindName("Path_22")));
            this.Path_23 = ((System.Windows.Shapes.Path)(this.FindName("Path_23")));
            this.Path_24 = ((System.Windows.Shapes.Path)(this.FindName("Path_24")));
            this.Path_25 = ((System.Windows.Shapes.Path)(this.FindName("Path_25")));
            this.Path_26 = ((System.Windows.Shapes.Path)(this.FindName("Path_26")));
            this.Path_27 = ((System.Windows.Shapes.Path)(this.FindName("Path_27")));
            this.Path_28 = ((System.Windows.Shapes.Path)(this.FindName("Path_28")));
            this.Path_29 = ((System.Windows.Shapes.Path)(this.FindName("Path_29")));
            this.Path_30 = ((System.Windows.Shapes.Path)(this.FindName("Path_30")));
            this.Path_31 = ((System.Windows.Shapes.Path)(this.FindName("Path_31")));
            this.Path_32 = ((System.Windows.Shapes.Path)(this.FindName("Path_32")));
            this.Path_33 = ((System.Windows.Shapes.Path)(this.FindName("Path_33")));
            this.Path_34 = ((System.Windows.Shapes.Path)(this.FindName("Path_34")));
            this.Path_35 = ((System.Windows.Shapes.Path)(this.FindName("Path_35")));
            this.Path_36 = ((System.Windows.Shapes.Path)(this.FindName("Path_36")));
            this.Path_37 = ((System.Windows.Shapes.Path)(this.FindName("Path_37")));
            this.Path_38 = ((System.Windows.Shapes.Path)(this.FindName("Path_38")));
            this.Path_39 = ((System.Windows.Shapes.Path)(this.FindName("Path_39")));
            this.Path_40 = ((System.Windows.Shapes.Path)(this.FindName("Path_40")));
            this.Path_43 = ((System.Windows.Shapes.Path)(this.FindName("Path_43")));
            this.Path0 = ((System.Windows.Shapes.Path)(this.FindName("Path0")));
            this.Path_Arm = ((System.Windows.Shapes.Path)(this.FindName("Path_Arm")));
            this.ScoreLabel = ((System.Windows.Controls.TextBlock)(this.FindName("ScoreLabel")));
            this.LeftButton = ((System.Windows.Controls.Button)(this.FindName("LeftButton")));
            this.RightButton = ((System.Windows.Controls.Button)(this.FindName("RightButton")));
            this.GameButton = ((System.Windows.Controls.Button)(this.FindName("GameButton")));
            this.SoundButton = ((System.Windows.Controls.Button)(this.FindName("SoundButton")));
            this.ScreenButton = ((System.Windows.Controls.Button)(this.FindName("ScreenButton")));
        }
    }
}
