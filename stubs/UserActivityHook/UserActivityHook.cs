// STAND-IN, not the product's hook. FormHidden counts keyboard and mouse use through a global
// (system-wide) hook, an OS facility X11 and Mono do not offer. This class keeps the members the
// client calls (Start, Start(mouse, keyboard), Stop and the four events) and raises the events
// from what Mono can observe: an IMessageFilter sees keys, clicks and wheel turns that reach the
// program's own windows, and Cursor.Position polled by a timer sees the pointer move anywhere on
// the display. It is compiled into the client from its project file.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.SystemHooks
{
    public class UserActivityHook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_CHAR = 0x102, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        private const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MBUTTONDOWN = 0x207, WM_MOUSEWHEEL = 0x20A;

        /// <summary>Pointer movement (Clicks 0, Delta 0), button presses (Clicks 1) and wheel turns (Delta).</summary>
        public event MouseEventHandler OnMouseActivity;
        public event KeyPressEventHandler KeyPress;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        private readonly Timer pointerTimer = new Timer();
        private Point lastPosition;
        private bool mouseInstalled;
        private bool keyboardInstalled;

        public UserActivityHook()
        {
            // One movement event per poll in which the pointer moved, about as often as a
            // device reports motion.
            this.pointerTimer.Interval = 20;
            this.pointerTimer.Tick += new EventHandler(this.PointerTimer_Tick);
        }

        public void Start()
        {
            this.Start(true, true);
        }

        public void Start(bool installMouseHook, bool installKeyboardHook)
        {
            this.Stop();
            this.mouseInstalled = installMouseHook;
            this.keyboardInstalled = installKeyboardHook;
            Application.AddMessageFilter(this);
            if (installMouseHook)
            {
                this.lastPosition = Cursor.Position;
                this.pointerTimer.Start();
            }
        }

        public void Stop()
        {
            Application.RemoveMessageFilter(this);
            this.pointerTimer.Stop();
            this.mouseInstalled = false;
            this.keyboardInstalled = false;
        }

        private void PointerTimer_Tick(object sender, EventArgs e)
        {
            Point position = Cursor.Position;
            if (position != this.lastPosition)
            {
                this.lastPosition = position;
                if (this.OnMouseActivity != null)
                {
                    this.OnMouseActivity(this, new MouseEventArgs(MouseButtons.None, 0, position.X, position.Y, 0));
                }
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            int wParam = (int)(long)m.WParam;
            if (this.keyboardInstalled)
            {
                switch (m.Msg)
                {
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        if (this.KeyDown != null) { this.KeyDown(this, new KeyEventArgs((Keys)wParam)); }
                        break;
                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        if (this.KeyUp != null) { this.KeyUp(this, new KeyEventArgs((Keys)wParam)); }
                        break;
                    case WM_CHAR:
                        if (this.KeyPress != null) { this.KeyPress(this, new KeyPressEventArgs((char)wParam)); }
                        break;
                }
            }
            if (this.mouseInstalled && this.OnMouseActivity != null)
            {
                Point position = Cursor.Position;
                switch (m.Msg)
                {
                    case WM_LBUTTONDOWN:
                        this.OnMouseActivity(this, new MouseEventArgs(MouseButtons.Left, 1, position.X, position.Y, 0));
                        break;
                    case WM_RBUTTONDOWN:
                        this.OnMouseActivity(this, new MouseEventArgs(MouseButtons.Right, 1, position.X, position.Y, 0));
                        break;
                    case WM_MBUTTONDOWN:
                        this.OnMouseActivity(this, new MouseEventArgs(MouseButtons.Middle, 1, position.X, position.Y, 0));
                        break;
                    case WM_MOUSEWHEEL:
                        this.OnMouseActivity(this, new MouseEventArgs(MouseButtons.None, 0, position.X, position.Y, (short)(wParam >> 16)));
                        break;
                }
            }
            // The input goes on to its window as usual.
            return false;
        }
    }
}
