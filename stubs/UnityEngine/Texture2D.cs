// Stand-in for the Unity engine (UnityEngine): Texture2D, pixels in memory (row 0 at the bottom); PNG and JPEG through SkiaSharp.
using System;
using SkiaSharp;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		Color32[] pixels;
		TextureFormat textureFormat;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		/// <summary>
		/// The mipmap flag is ignored and no mip levels are kept, while Unity builds a mip chain
		/// when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			textureFormat = format;
			pixels = new Color32[width * height];
		}

		public TextureFormat format { get { return textureFormat; } }

		/// <summary>
		/// Does nothing, while Unity's Apply uploads the changed pixels to the GPU; here the pixel
		/// array is the only copy.
		/// </summary>
		public void Apply() { }

		// The screen is never drawn, so what is read is black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int sw = (int)source.width, sh = (int)source.height;
			for (int y = Math.Max(0, destY); y < Math.Min(h, destY + sh); y++)
				for (int x = Math.Max(0, destX); x < Math.Min(w, destX + sw); x++)
					pixels[y * w + x] = new Color32(0, 0, 0, 255);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			ReadPixels(source, destX, destY);
		}

		public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }

		public Color[] GetPixels()
		{
			Color[] c = new Color[pixels.Length];
			for (int i = 0; i < c.Length; i++)
				c[i] = pixels[i];
			return c;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < Math.Min(colors.Length, pixels.Length); i++)
				pixels[i] = colors[i];
		}

		public byte[] EncodeToPNG()
		{
			using (SKBitmap bitmap = ToBitmap())
			using (SKData data = bitmap.Encode(SKEncodedImageFormat.Png, 100))
				return data.ToArray();
		}

		// Replaces size and pixels with the decoded PNG or JPEG; false when the data is no image.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			using (SKCodec codec = SKCodec.Create(new SKMemoryStream(data)))
			{
				if (codec == null)
					return false;
				SKImageInfo info = codec.Info.WithColorType(SKColorType.Rgba8888).WithAlphaType(SKAlphaType.Unpremul);
				using (SKBitmap bitmap = SKBitmap.Decode(codec, info))
				{
					if (bitmap == null)
						return false;
					w = bitmap.Width;
					h = bitmap.Height;
					pixels = new Color32[w * h];
					for (int y = 0; y < h; y++)
						for (int x = 0; x < w; x++)
						{
							SKColor c = bitmap.GetPixel(x, h - 1 - y);
							pixels[y * w + x] = new Color32(c.Red, c.Green, c.Blue, c.Alpha);
						}
				}
			}
			return true;
		}

		SKBitmap ToBitmap()
		{
			SKBitmap bitmap = new SKBitmap(new SKImageInfo(w, h, SKColorType.Rgba8888, SKAlphaType.Unpremul));
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Color32 c = pixels[y * w + x];
					bitmap.SetPixel(x, h - 1 - y, new SKColor(c.r, c.g, c.b, c.a));
				}
			return bitmap;
		}
	}
}
