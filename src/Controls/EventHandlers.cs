/*
 * Declares three delegate types: one takes a sender and EventArgs, two take only the sender.
 */
using System;

namespace PhotoCenter
{
    public delegate void ButtonClickedEventHandler(object sender, EventArgs e);
}

namespace PhotoCenter.Controls
{
    public delegate void HasChangedEventHandler(object sender);
    public delegate void IsSavedEventHandler(object sender);
}
