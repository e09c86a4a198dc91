// Stand-in for ZXing.Net's Unity build: reads Unity's Color32 frames through ZXing.Net.
using UnityEngine;

namespace ZXing
{
	public class BarcodeReader : BarcodeReaderGeneric
	{
		public Result Decode (Color32[] pixels, int width, int height) {
			byte[] rgb = new byte[pixels.Length * 3];
			for (int i = 0; i < pixels.Length; i++) {
				rgb [i * 3] = pixels [i].r;
				rgb [i * 3 + 1] = pixels [i].g;
				rgb [i * 3 + 2] = pixels [i].b;
			}
			return Decode (rgb, width, height, RGBLuminanceSource.BitmapFormat.RGB24);
		}
	}
}
