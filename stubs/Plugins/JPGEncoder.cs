// Stands in for the community-wiki JPGEncoder script: encodes a Texture2D's pixels as JPEG through JpegLibrary (NuGet).
using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using JpegLibrary;
using UnityEngine;

public class JPGEncoder
{
	Texture2D texture;
	int quality;
	byte[] bytes;

	public JPGEncoder(Texture2D texture, float quality)
	{
		this.texture = texture;
		this.quality = (int)quality;
	}

	public void doEncoding()
	{
		ArrayBufferWriter<byte> output = new ArrayBufferWriter<byte>();
		JpegEncoder encoder = new JpegEncoder();
		encoder.SetInputReader(new TextureReader(texture));
		encoder.SetOutput(output);
		encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetLuminanceTable(JpegElementPrecision.Precision8Bit, 0), quality));
		encoder.SetQuantizationTable(JpegStandardQuantizationTable.ScaleByQuality(JpegStandardQuantizationTable.GetChrominanceTable(JpegElementPrecision.Precision8Bit, 1), quality));
		encoder.SetHuffmanTable(true, 0, JpegStandardHuffmanEncodingTable.GetLuminanceDCTable());
		encoder.SetHuffmanTable(false, 0, JpegStandardHuffmanEncodingTable.GetLuminanceACTable());
		encoder.SetHuffmanTable(true, 1, JpegStandardHuffmanEncodingTable.GetChrominanceDCTable());
		encoder.SetHuffmanTable(false, 1, JpegStandardHuffmanEncodingTable.GetChrominanceACTable());
		encoder.AddComponent(1, 0, 0, 0, 1, 1);
		encoder.AddComponent(2, 1, 1, 1, 1, 1);
		encoder.AddComponent(3, 1, 1, 1, 1, 1);
		encoder.Encode();
		bytes = output.WrittenSpan.ToArray();
	}

	public byte[] GetBytes()
	{
		return bytes;
	}

	// Hands the texture to JpegLibrary as Y, Cb, Cr blocks, top row first (Unity's row 0 is the bottom).
	class TextureReader : JpegBlockInputReader
	{
		Texture2D texture;

		public TextureReader(Texture2D texture) { this.texture = texture; }
		public override int Width { get { return texture.width; } }
		public override int Height { get { return texture.height; } }

		public override void ReadBlock(ref short block, int component, int x, int y)
		{
			for (int i = 0; i < 64; i++)
			{
				Color c = texture.GetPixel(Math.Min(x + i % 8, Width - 1), Height - 1 - Math.Min(y + i / 8, Height - 1));
				float r = c.r * 255, g = c.g * 255, b = c.b * 255;
				float v = component == 0 ? 0.299f * r + 0.587f * g + 0.114f * b
					: component == 1 ? 128 - 0.168736f * r - 0.331264f * g + 0.5f * b
					: 128 + 0.5f * r - 0.418688f * g - 0.081312f * b;
				Unsafe.Add(ref block, i) = (short)Math.Clamp(v + 0.5f, 0, 255);
			}
		}
	}
}
