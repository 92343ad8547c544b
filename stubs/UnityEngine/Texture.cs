// Stand-in of the Unity engine's Texture, Texture2D and TextureFormat for running the game's scripts outside Unity.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public enum TextureFormat {
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		static readonly byte[] pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		// RGB, 3 bytes a pixel, rows from the bottom up as in Unity.
		byte[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			Resize(width, height);
		}

		void Resize(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// Copies the screen's pixels inside source to (destX, destY) of the texture. Nothing is drawn outside
		// Unity, so the screen is blank white; what lies off the screen or off the texture is left out.
		public void ReadPixels(Rect source, int destX, int destY) {
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					int screenX = (int)source.x + x, screenY = (int)source.y + y, textureX = destX + x, textureY = destY + y;
					if (screenX >= 0 && screenY >= 0 && screenX < Screen.width && screenY < Screen.height
						&& textureX >= 0 && textureY >= 0 && textureX < width && textureY < height) {
						Array.Fill(pixels, (byte)255, (textureY * width + textureX) * 3, 3);
					}
				}
			}
		}

		// Unity uploads the pixels to the graphics card here; there is none outside Unity.
		public void Apply() {
		}

		// An RGB PNG of the texture's size and pixels.
		public byte[] EncodeToPNG() {
			MemoryStream rows = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				rows.WriteByte(0); // no filter
				rows.Write(pixels, y * width * 3, width * 3);
			}
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
				rows.WriteTo(zlib);
			}
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8; // bits a channel
			header[9] = 2; // RGB
			MemoryStream png = new MemoryStream();
			png.Write(pngSignature);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(MemoryStream png, string type, byte[] data) {
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			byte[] number = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			png.Write(number);
			png.Write(typeAndData);
			BinaryPrimitives.WriteUInt32BigEndian(number, Crc32(typeAndData));
			png.Write(number);
		}

		static uint Crc32(byte[] data) {
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data) {
				crc ^= b;
				for (int bit = 0; bit < 8; bit++) {
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			return ~crc;
		}

		// Takes the size from a PNG's header; the image itself is not decoded, the texture is left blank.
		// False, and the texture unchanged, when the data is not a PNG.
		public bool LoadImage(byte[] data) {
			if (data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(pngSignature)
				|| Encoding.ASCII.GetString(data, 12, 4) != "IHDR") {
				return false;
			}
			Resize(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));
			return true;
		}
	}
}
