// Stand-in for the community JPGEncoder script: encodes a texture to JPEG by handing on to SkiaSharp.
using System;
using SkiaSharp;
using UnityEngine;

public class JPGEncoder
{
	Texture2D texture;
	int quality;
	byte[] bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		this.texture = texture;
		this.quality = Math.Clamp((int)quality, 1, 100);
	}

	public void doEncoding()
	{
		int width = texture.width;
		int height = texture.height;
		Color32[] pixels = texture.GetPixels32();
		byte[] rgba = new byte[width * height * 4];
		// Unity's rows run bottom to top, JPEG's top to bottom.
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				Color32 c = pixels[(height - 1 - y) * width + x];
				int i = (y * width + x) * 4;
				rgba[i] = c.r;
				rgba[i + 1] = c.g;
				rgba[i + 2] = c.b;
				rgba[i + 3] = 255;
			}
		}
		SKImageInfo info = new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Opaque);
		using (SKImage image = SKImage.FromPixelCopy(info, rgba))
		using (SKData data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
		{
			bytes = data.ToArray();
		}
	}

	public byte[] GetBytes()
	{
		return bytes;
	}
}
