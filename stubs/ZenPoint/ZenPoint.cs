// Stand-in for the host's ZenPoint framework (WPF): only the members that PhotoCenter calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace ZenPoint
{
    /// <summary>The base of the host's main window.</summary>
    public class ZenDigitalCenter : Window
    {
    }

    /// <summary>A plug-in page; the host hands it its window and the frame it is shown in.</summary>
    public class ZenPluginApplication : UserControl
    {
        public ZenDigitalCenter ApplicationWindow { get; private set; }
        public Frame ApplicationFrame { get; private set; }

        public void SetWindow(ZenDigitalCenter window, Frame frame)
        {
            ApplicationWindow = window;
            ApplicationFrame = frame;
        }
    }

    /// <summary>A plug-in's tile in the host menu.</summary>
    public class FrontIconControl : UserControl
    {
        public virtual bool IsFinished
        {
            get { return false; }
        }
    }

    /// <summary>A page that the host shows in its frames.</summary>
    public class AnimationBehaviorHost : UserControl
    {
    }

    public class TransButton : Button
    {
    }

    /// <summary>A navigator item: its content above the title, then the sub label and sub title.</summary>
    public class ContentButton : Button
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ContentButton));
        public static readonly DependencyProperty SubLabelProperty = DependencyProperty.Register("SubLabel", typeof(string), typeof(ContentButton));
        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(ContentButton));

        static ContentButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContentButton), new FrameworkPropertyMetadata(typeof(ContentButton)));
        }

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
        public string SubLabel { get { return (string)GetValue(SubLabelProperty); } set { SetValue(SubLabelProperty, value); } }
        public string SubTitle { get { return (string)GetValue(SubTitleProperty); } set { SetValue(SubTitleProperty, value); } }
    }

    /// <summary>A menu button with a title under its content, highlighted while selected.</summary>
    public class SelectButton : Button
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(SelectButton));
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectButton));

        static SelectButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectButton), new FrameworkPropertyMetadata(typeof(SelectButton)));
        }

        public string Title { get { return (string)GetValue(TitleProperty); } set { SetValue(TitleProperty, value); } }
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }
        public bool CanSelect { get; set; }
    }

    /// <summary>
    /// Shows its items as ContentButtons from Index on, under Title. The page template that is
    /// tied to it fills each button (DrawItem) and hears its clicks (ButtonClick).
    /// </summary>
    public class Navigator : UserControl
    {
        private readonly TextBlock title = new TextBlock();
        private readonly WrapPanel panel = new WrapPanel();
        private List<Common.IInfo> items = new List<Common.IInfo>();

        public event Action<ContentButton, Common.IInfo, int> DrawItem;
        public event Action<ContentButton, int> ButtonClick;

        public Navigator()
        {
            DockPanel dock = new DockPanel();
            DockPanel.SetDock(title, Dock.Top);
            dock.Children.Add(title);
            dock.Children.Add(new ScrollViewer { Content = panel });
            Content = dock;
        }

        public int Index { get; set; }

        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public void SetDataSource(IEnumerable<Common.IInfo> source)
        {
            items = source.ToList();
        }

        public void UpdateContent()
        {
            panel.Children.Clear();
            for (int i = Math.Max(Index, 0); i < items.Count; i++)
            {
                ContentButton button = new ContentButton();
                int index = i;
                button.Click += (sender, e) => { if (ButtonClick != null) ButtonClick(button, index); };
                if (DrawItem != null)
                    DrawItem(button, items[i], i);
                panel.Children.Add(button);
            }
        }
    }
}

namespace ZenPoint.Common
{
    /// <summary>An item that a Navigator shows.</summary>
    public interface IInfo
    {
    }
}

namespace ZenPoint.Extensions
{
    public static class EnumerableExtensions
    {
        private static readonly Random random = new Random();

        /// <summary>The items in a random order (Fisher-Yates shuffle).</summary>
        public static IEnumerable<T> Randomized<T>(this IEnumerable<T> source)
        {
            List<T> list = source.ToList();
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
            return list;
        }
    }
}

namespace ZenPoint.Plugin
{
    public enum AdminPluginType
    {
        Global
    }

    /// <summary>Marks a Windows Forms control that the host shows on its admin screen.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AdminPluginAttribute : Attribute
    {
        public AdminPluginAttribute(AdminPluginType type, string name, string icon)
        {
            Type = type;
            Name = name;
            Icon = icon;
        }

        public AdminPluginType Type { get; private set; }
        public string Name { get; private set; }
        public string Icon { get; private set; }
    }
}
