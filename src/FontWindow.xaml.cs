/*
 * Lets the user pick a font family, size, weight and style and applies them to the text box given
 * in TextBoxMain. When the window's source is initialized, the four GetCurrent methods copy the
 * text box's current font into the combo boxes. OK then runs the four Set methods, which read the
 * combo boxes back and write to the text box. Weight and style travel as list indexes, so the
 * index order in GetCurrentFontWeight, GetFontWeight and the weight combo box items must agree,
 * and the same holds for style. The size box is checked when it loses focus and reverted if its
 * text is not an accepted size.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

using UNotepad.Localization;

namespace UNotepad
{
    public partial class FontWindow : Window
    {
        /// <summary>
        /// Must be set before the window is shown, because OnSourceInitialized reads its font at
        /// once; the Set methods write back to the same box.
        /// </summary>
        public TextBox TextBoxMain { get; set; }

        public FontWindow()
        {
            InitializeComponent();
        }

        private void GetCurrentFontFamily()
        {
            // Items are matched by string form, so an item is found only if its text equals the
            // family's string exactly; with no match the combo box keeps whatever selection it
            // had.
            for(int i = 0; i < this.ComboBox_FontFamily.Items.Count; i++)
            {
                if(this.ComboBox_FontFamily.Items[i].ToString() == this.TextBoxMain.FontFamily.ToString())
                {
                    this.ComboBox_FontFamily.SelectedIndex = i;
                    break;
                }
            }
        }

        private void GetCurrentFontSize()
        {
            this.ComboBox_FontSize.Text = this.TextBoxMain.FontSize.ToString();
        }

        private void GetCurrentFontWeight()
        {
            // The checks are independent, not else-if, so when two listed weights are equal in WPF
            // (ExtraLight and UltraLight are both 200) the later index wins, here 2; a weight not
            // in the list leaves the selection as it was.
            if(this.TextBoxMain.FontWeight == FontWeights.Thin)
            {
                this.ComboBox_FontWeight.SelectedIndex = 0;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.UltraLight)
            {
                this.ComboBox_FontWeight.SelectedIndex = 1;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.ExtraLight)
            {
                this.ComboBox_FontWeight.SelectedIndex = 2;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.Light)
            {
                this.ComboBox_FontWeight.SelectedIndex = 3;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.Normal)
            {
                this.ComboBox_FontWeight.SelectedIndex = 4;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.Medium)
            {
                this.ComboBox_FontWeight.SelectedIndex = 5;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.SemiBold)
            {
                this.ComboBox_FontWeight.SelectedIndex = 6;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.Bold)
            {
                this.ComboBox_FontWeight.SelectedIndex = 7;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.ExtraBold)
            {
                this.ComboBox_FontWeight.SelectedIndex = 8;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.UltraBold)
            {
                this.ComboBox_FontWeight.SelectedIndex = 9;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.Black)
            {
                this.ComboBox_FontWeight.SelectedIndex = 10;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.ExtraBlack)
            {
                this.ComboBox_FontWeight.SelectedIndex = 11;
            }

            if(this.TextBoxMain.FontWeight == FontWeights.UltraBlack)
            {
                this.ComboBox_FontWeight.SelectedIndex = 12;
            }
        }

        private void GetCurrentFontStyle()
        {
            // Indexes 0 to 2 must follow the order in GetFontStyle; any other style leaves the
            // selection unchanged.
            if(this.TextBoxMain.FontStyle == FontStyles.Italic)
            {
                this.ComboBox_FontStyle.SelectedIndex = 0;
            }

            if(this.TextBoxMain.FontStyle == FontStyles.Normal)
            {
                this.ComboBox_FontStyle.SelectedIndex = 1;
            }

            if(this.TextBoxMain.FontStyle == FontStyles.Oblique)
            {
                this.ComboBox_FontStyle.SelectedIndex = 2;
            }
        }

        private FontWeight GetFontWeight(int value)
        {
            // This is the inverse of GetCurrentFontWeight, so index 7 gives Bold. No selection
            // (-1) or any index above 12 falls to the default and yields Normal.
            switch(value)
            {
                case 0:
                    {
                        return FontWeights.Thin;
                    }

                case 1:
                    {
                        return FontWeights.UltraLight;
                    }

                case 2:
                    {
                        return FontWeights.ExtraLight;
                    }

                case 3:
                    {
                        return FontWeights.Light;
                    }

                case 4:
                    {
                        return FontWeights.Normal;
                    }

                case 5:
                    {
                        return FontWeights.Medium;
                    }

                case 6:
                    {
                        return FontWeights.SemiBold;
                    }

                case 7:
                    {
                        return FontWeights.Bold;
                    }

                case 8:
                    {
                        return FontWeights.ExtraBold;
                    }

                case 9:
                    {
                        return FontWeights.UltraBold;
                    }

                case 10:
                    {
                        return FontWeights.Black;
                    }

                case 11:
                    {
                        return FontWeights.ExtraBlack;
                    }

                case 12:
                    {
                        return FontWeights.UltraBlack;
                    }

                default:
                    {
                        return FontWeights.Normal;
                    }
            }
        }

        private FontStyle GetFontStyle(int value)
        {
            // An empty selection (-1) becomes Normal, as does any index beyond 2.
            switch(value)
            {
                case 0:
                    {
                        return FontStyles.Italic;
                    }

                case 1:
                    {
                        return FontStyles.Normal;
                    }

                case 2:
                    {
                        return FontStyles.Oblique;
                    }

                default:
                    {
                        return FontStyles.Normal;
                    }
            }
        }

        private void SetFontFamily()
        {
            // Builds a new FontFamily from the selected item's text, so each item's ToString must
            // be a usable family name.
            this.TextBoxMain.FontFamily = new System.Windows.Media.FontFamily(this.ComboBox_FontFamily.Items[this.ComboBox_FontFamily.SelectedIndex].ToString());
        }

        private void SetFontSize()
        {
            this.TextBoxMain.FontSize = Convert.ToDouble(this.ComboBox_FontSize.Text);
        }

        private void SetFontWeight()
        {
            this.TextBoxMain.FontWeight = GetFontWeight(this.ComboBox_FontWeight.SelectedIndex);
        }

        private void SetFontStyle()
        {
            this.TextBoxMain.FontStyle = GetFontStyle(this.ComboBox_FontStyle.SelectedIndex);
        }

        /// <summary>
        /// Rejects any character other than digits, dot, comma and minus. For example "12,5" and
        /// "12.5" pass, while "12pt" is reverted to the current size.
        /// </summary>
        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9.,-]+");
            return !regex.IsMatch(text);
        }

        private static bool IsSizeAllowed(double size)
        {
            // Bounds are inclusive: 6 and 200 pass, while 5.5 and 200.5 fail.
            if(size < 6 || size > 200)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // Needs TextBoxMain; by this point InitializeComponent has created the combo boxes, so
            // they can be filled with the text box's current font.
            GetCurrentFontFamily();
            GetCurrentFontSize();
            GetCurrentFontWeight();
            GetCurrentFontStyle();
            base.OnSourceInitialized(e);
        }

        /// <summary>
        /// Any rejected entry (empty, bad characters, unparsable, or out of range) is replaced by
        /// the text box's current size, not by the last valid entry. The number is read with the
        /// current culture's decimal separator and no group separators, so "12,5" is never read as
        /// 125.
        /// </summary>
        private void ComboBox_FontSize_LostFocus(object sender, RoutedEventArgs e)
        {
            if(!IsTextAllowed(this.ComboBox_FontSize.Text) || String.IsNullOrEmpty(this.ComboBox_FontSize.Text))
            {
                this.ComboBox_FontSize.Text = this.TextBoxMain.FontSize.ToString();
            }
            else
            {
                double size;
                // A minus sign passes IsTextAllowed and parses, so "-5" is rejected only by
                // IsSizeAllowed.
                if(!double.TryParse(this.ComboBox_FontSize.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out size) || !IsSizeAllowed(size))
                {
                    this.ComboBox_FontSize.Text = this.TextBoxMain.FontSize.ToString();
                }
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // All four properties are applied together and only here; closing the window any other
            // way leaves the text box untouched.
            SetFontFamily();
            SetFontSize();
            SetFontWeight();
            SetFontStyle();
            this.Close();
        }
    }
}
