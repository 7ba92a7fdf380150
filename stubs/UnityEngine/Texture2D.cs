// Stand-in for the Unity engine's Texture2D and TextureFormat, which are not on this machine and are
// not rebuilt. Pixels are kept as Color32, rows from the bottom up as Unity keeps them; PNG and JPEG
// encoding hands on to SkiaSharp. No renderer runs, so the screen that ReadPixels reads stays blank.
using System;
using System.Runtime.InteropServices;
using SkiaSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32
	}

	public class Texture2D : Object
	{
		private static readonly Color32 BlankScreen = new Color32(0, 0, 0, 255);

		private int textureWidth;
		private int textureHeight;
		private Color32[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
			: this(width, height, format, mipmap)
		{
		}

		public int width
		{
			get { return textureWidth; }
		}

		public int height
		{
			get { return textureHeight; }
		}

		/// <summary>
		/// Copies the screen's pixels in source to (destX, destY); the parts outside the screen or
		/// the texture are left as they are.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			int left = (int)source.x, bottom = (int)source.y;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					bool onScreen = left + x >= 0 && left + x < Screen.width && bottom + y >= 0 && bottom + y < Screen.height;
					bool onTexture = destX + x < textureWidth && destY + y < textureHeight;
					if (onScreen && onTexture)
						pixels[(destY + y) * textureWidth + destX + x] = BlankScreen;
				}
			}
		}

		/// <summary>
		/// No graphics card holds a copy to upload to.
		/// </summary>
		public void Apply()
		{
		}

		public void Compress(bool highQuality)
		{
		}

		public bool Resize(int width, int height)
		{
			textureWidth = width;
			textureHeight = height;
			pixels = new Color32[width * height];
			return true;
		}

		public Color[] GetPixels(int miplevel)
		{
			return Array.ConvertAll(pixels, c => (Color)c);
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels32(Array.ConvertAll(colors, c => (Color32)c));
		}

		public void SetPixels32(Color32[] colors)
		{
			if (colors.Length != pixels.Length)
				throw new ArgumentException("Array size must be width by height");
			colors.CopyTo(pixels, 0);
		}

		public byte[] EncodeToPNG()
		{
			return Encode(SKEncodedImageFormat.Png, 100);
		}

		public byte[] EncodeToJPG()
		{
			return Encode(SKEncodedImageFormat.Jpeg, 75);
		}

		private byte[] Encode(SKEncodedImageFormat format, int quality)
		{
			byte[] rgba = new byte[pixels.Length * 4];
			for (int y = 0; y < textureHeight; y++)
			{
				for (int x = 0; x < textureWidth; x++)
				{
					Color32 c = pixels[(textureHeight - 1 - y) * textureWidth + x];
					int i = (y * textureWidth + x) * 4;
					rgba[i] = c.r;
					rgba[i + 1] = c.g;
					rgba[i + 2] = c.b;
					rgba[i + 3] = c.a;
				}
			}
			using (SKBitmap bitmap = new SKBitmap(new SKImageInfo(textureWidth, textureHeight, SKColorType.Rgba8888, SKAlphaType.Unpremul)))
			{
				Marshal.Copy(rgba, 0, bitmap.GetPixels(), rgba.Length);
				using (SKData data = bitmap.Encode(format, quality))
				{
					return data.ToArray();
				}
			}
		}
	}
}
