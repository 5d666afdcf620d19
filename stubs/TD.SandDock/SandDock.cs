// Stand-in for the TD.SandDock docking library (see README.md): a DockContainer shows the
// DockControls of its layout, stacked in the layout's orientation at the layout's sizes, the last
// one taking what is left; each DockControl shows its Text as a caption above its content.
// No dragging, floating or tabs.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
	public enum DockingHints
	{
		None
	}

	public class SandDockManager : Component
	{
		public Control OwnerForm { get; set; }
	}

	public class DockContainer : ContainerControl
	{
		private LayoutSystemBase layoutSystem;

		public DockingHints DockingHints { get; set; }
		public Guid Guid { get; set; }
		public SandDockManager Manager { get; set; }

		public LayoutSystemBase LayoutSystem
		{
			get { return layoutSystem; }
			set { layoutSystem = value; PerformLayout(); }
		}

		// Four pixels on the side facing the form's centre stay free as the container's edge.
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			Rectangle bounds = ClientRectangle;
			if (Dock == DockStyle.Right) bounds.X += 4;
			bounds.Width -= 4;
			if (layoutSystem != null) layoutSystem.Layout(bounds);
		}
	}

	public class DockControl : Panel
	{
		private const int CaptionHeight = 18;

		public DockControl()
		{
			Padding = new Padding(0, CaptionHeight, 0, 0);
		}

		public Guid Guid { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
			TextRenderer.DrawText(e.Graphics, Text, Font, caption, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}

	public abstract class LayoutSystemBase
	{
		protected LayoutSystemBase(int width, int height)
		{
			WorkingSize = new Size(width, height);
		}

		internal Size WorkingSize { get; private set; }

		internal abstract void Layout(Rectangle bounds);
	}

	public class SplitLayoutSystem : LayoutSystemBase
	{
		private Orientation orientation;
		private LayoutSystemBase[] children;

		public SplitLayoutSystem(int width, int height) : this(width, height, Orientation.Horizontal, new LayoutSystemBase[0]) { }

		public SplitLayoutSystem(int width, int height, Orientation orientation, LayoutSystemBase[] children) : base(width, height)
		{
			this.orientation = orientation;
			this.children = children;
		}

		// Horizontal splits stack the children from top to bottom, vertical ones from left to right.
		internal override void Layout(Rectangle bounds)
		{
			bool horizontal = orientation == Orientation.Horizontal;
			int offset = 0;
			int length = horizontal ? bounds.Height : bounds.Width;
			for (int i = 0; i < children.Length; i++)
			{
				Size size = children[i].WorkingSize;
				int part = i == children.Length - 1 ? length - offset : Math.Min(horizontal ? size.Height : size.Width, length - offset);
				children[i].Layout(horizontal ? new Rectangle(bounds.X, bounds.Y + offset, bounds.Width, part) : new Rectangle(bounds.X + offset, bounds.Y, part, bounds.Height));
				offset += part;
			}
		}
	}

	// Places its selected control in its part of the container; without tabs, only that one.
	public class ControlLayoutSystem : LayoutSystemBase
	{
		private DockControl selectedControl;

		public ControlLayoutSystem(int width, int height, DockControl[] controls, DockControl selectedControl) : base(width, height)
		{
			this.selectedControl = selectedControl;
		}

		internal override void Layout(Rectangle bounds)
		{
			selectedControl.Bounds = bounds;
		}
	}
}
