using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace UploadrXL
{
	/// <summary>
	/// Makes the thumbnails of the photo list and the preview. The file is read and released at
	/// once, so the photos stay free for other programs.
	/// </summary>
	public class ImageManager
	{
		// A square of size pixels with the photo scaled to fit it inside a frame of borderWidth
		// pixels in borderColor, centred on a transparent background.
		public Image MakeThumbnail(string path, int size, Color borderColor, int borderWidth)
		{
			using (Image photo = Image.FromFile(path))
			{
				int inner		= size - 2 * borderWidth;
				float scale		= Math.Min((float)inner / photo.Width, (float)inner / photo.Height);
				Size scaled		= new Size(Math.Max(1, (int)(photo.Width * scale)), Math.Max(1, (int)(photo.Height * scale)));
				Rectangle frame	= new Rectangle(new Point((size - scaled.Width) / 2, (size - scaled.Height) / 2), scaled);
				Bitmap thumbnail = new Bitmap(size, size, PixelFormat.Format32bppArgb);
				using (Graphics graphics = Graphics.FromImage(thumbnail))
				using (Brush border = new SolidBrush(borderColor))
				{
					graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
					graphics.FillRectangle(border, Rectangle.Inflate(frame, borderWidth, borderWidth));
					graphics.DrawImage(photo, frame);
				}
				return thumbnail;
			}
		}

		// The photo scaled to width pixels, its proportions kept.
		public Image MakeImage(string path, int width)
		{
			using (Image photo = Image.FromFile(path))
			{
				return new Bitmap(photo, width, Math.Max(1, photo.Height * width / photo.Width));
			}
		}
	}
}
