// Stand-in for DevExpress (DevExpress.Utils): appearance settings (font, colours, text alignment) that a control applies.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private FontStyle fontStyleDelta = FontStyle.Regular;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        /// <summary>Raised when a setting changes, so the owner applies it.</summary>
        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public TextOptions TextOptions { get; private set; }

        public Font Font
        {
            get { return font; }
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }

        public FontStyle FontStyleDelta
        {
            get { return fontStyleDelta; }
            set { fontStyleDelta = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); }
        }

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Applies the settings in use to a control.</summary>
        internal void ApplyTo(Control control)
        {
            if (control == null)
            {
                return;
            }
            Font baseFont = Options.UseFont && font != null ? font : control.Font;
            if (fontStyleDelta != FontStyle.Regular && baseFont != null && (baseFont.Style & fontStyleDelta) != fontStyleDelta)
            {
                baseFont = new Font(baseFont, baseFont.Style | fontStyleDelta);
            }
            if (baseFont != null && !ReferenceEquals(baseFont, control.Font))
            {
                control.Font = baseFont;
            }
            if (Options.UseForeColor && !foreColor.IsEmpty)
            {
                control.ForeColor = foreColor;
            }
        }

        /// <summary>The content alignment that TextOptions gives, or the fallback when they are not in use.</summary>
        internal ContentAlignment GetTextAlignment(ContentAlignment fallback)
        {
            if (!Options.UseTextOptions)
            {
                return fallback;
            }
            switch (TextOptions.HAlignment)
            {
                case HorzAlignment.Far:
                    return ContentAlignment.MiddleRight;
                case HorzAlignment.Center:
                    return ContentAlignment.MiddleCenter;
                case HorzAlignment.Near:
                    return ContentAlignment.MiddleLeft;
                default:
                    return fallback;
            }
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useFont, useForeColor, useTextOptions;

        internal AppearanceOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public bool UseFont
        {
            get { return useFont; }
            set { useFont = value; owner.OnChanged(); }
        }

        public bool UseForeColor
        {
            get { return useForeColor; }
            set { useForeColor = value; owner.OnChanged(); }
        }

        public bool UseTextOptions
        {
            get { return useTextOptions; }
            set { useTextOptions = value; owner.OnChanged(); }
        }
    }

    /// <summary>
    /// Only horizontal alignment is kept in this stub; DevExpress TextOptions also carry vertical
    /// alignment, word wrap and trimming, so GetTextAlignment always returns a middle-row
    /// alignment.
    /// </summary>
    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment = HorzAlignment.Default;

        internal TextOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; owner.OnChanged(); }
        }
    }
}
