// Stand-in for the PureComponents EntrySet VisualExtender that PhotoCenter's admin page uses: it
// shows a control's title and subtitle and gives styled controls its background colour; the style
// types are plain properties.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PureComponents.EntrySet
{
    public enum FillStyle
    {
        RoundedGradient
    }
}

namespace PureComponents.EntrySet.Extenders.VisualExtender
{
    public enum StyleSource
    {
        Lookup
    }

    public enum TitleStripAlignment
    {
        Left
    }

    public class ImageStyle
    {
    }

    public class WatermarkStyle
    {
        public Font Font { get; set; }
    }

    public class BackgroundStyle
    {
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FadeColor { get; set; }
        public ImageStyle ImageStyle { get; set; }
        public WatermarkStyle WatermarkStyle { get; set; }
    }

    public class Backgrounds
    {
        public BackgroundStyle Style { get; set; }
        public bool Visible { get; set; }
    }

    public class CaptionControlStyle
    {
    }

    public class CaptionStyle
    {
        public CaptionControlStyle DefaultStyle { get; set; }
        public CaptionControlStyle DisabledStyle { get; set; }
        public CaptionControlStyle FocusStyle { get; set; }
        public CaptionControlStyle HoverStyle { get; set; }
    }

    public class Captions
    {
        public CaptionStyle Style { get; set; }
        public bool VisibleCaption { get; set; }
        public bool VisibleShape { get; set; }
    }

    public class HyperlinkStyle
    {
    }

    public class Hyperlinks
    {
        public HyperlinkStyle Style { get; set; }
        public bool Visible { get; set; }
    }

    public class RequiredSignStyle
    {
    }

    public class RequiredSigns
    {
        public RequiredSignStyle Style { get; set; }
        public bool Visible { get; set; }
    }

    public class Shadow
    {
        public bool Visible { get; set; }
    }

    public class Theme
    {
        public Color BackColor { get; set; }
        public int Brightness { get; set; }
        public Color ForeColor { get; set; }
        public Color SelectionColor { get; set; }
    }

    public class TitleStrip
    {
        public TitleStripAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color FadeColor { get; set; }
        public FillStyle FillStyle { get; set; }
        public int Size { get; set; }
    }

    public class TitleStyle
    {
        public ContentAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color FadeColor { get; set; }
        public FillStyle FillStyle { get; set; }
        public Color SubtitleColor { get; set; }
        public Color TitleColor { get; set; }
        public TitleStrip TitleStrip { get; set; }
    }

    public class Titles
    {
        public TitleStyle Style { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>A title and a subtitle that SetTitle shows on a control.</summary>
    public class Title
    {
        public string Text { get; set; }
        public string Subtitle { get; set; }
        public bool VisibleSubtitle { get; set; }
        public bool VisibleTitle { get; set; }
        public bool VisibleTitleStrip { get; set; }
    }

    public class VisualExtender : Component, ISupportInitialize
    {
        private readonly List<Control> styled = new List<Control>();

        public VisualExtender(IContainer container)
        {
            container.Add(this);
        }

        public Backgrounds Backgrounds { get; set; }
        public Captions Captions { get; set; }
        public ContainerControl HostingForm { get; set; }
        public Hyperlinks Hyperlinks { get; set; }
        public RequiredSigns RequiredSigns { get; set; }
        public Shadow Shadows { get; set; }
        public Theme Theme { get; set; }
        public Titles Titles { get; set; }

        /// <summary>The control takes the background colour once initialisation ends.</summary>
        public void SetStyleSource(Control control, StyleSource source)
        {
            styled.Add(control);
        }

        public void SetTitle(Control control, Title title)
        {
            Label label = new Label { Dock = DockStyle.Fill, Text = title.Text + "\n" + title.Subtitle };
            label.Font = new Font(label.Font, FontStyle.Bold);
            control.Controls.Add(label);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (Control control in styled)
                control.BackColor = Backgrounds.Style.BackColor;
        }
    }
}
