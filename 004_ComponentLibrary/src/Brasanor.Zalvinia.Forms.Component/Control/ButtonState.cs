/*
 * Lists the three visual states a button can be in: normal, hovered, or pressed.
 */
using Brasanor.Zalvinia.Forms.Component.Control;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Brasanor.Zalvinia.Forms.Component.Control
{
    public enum ButtonState
    {
        Normal,
        Hover,
        Pressed
    }
}
