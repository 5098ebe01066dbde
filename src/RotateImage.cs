/*
 * Rotates a bitmap by a quarter turn by copying 32-bit pixels through unsafe pointers into a new
 * bitmap with width and height swapped. 90 turns it clockwise and 270 counterclockwise; any other
 * angle returns the swapped-size bitmap without copying any pixels into it.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using System.Drawing;

namespace MisaLin {
        public static class RotateImage {
            public static Bitmap Rotate90(Bitmap originalBitmap) {
                return RotateAngle(originalBitmap, 90);
            }
            public static Bitmap Rotate270(Bitmap originalBitmap) {
                return RotateAngle(originalBitmap, 270);
            }

            public static unsafe Bitmap RotateAngle(Bitmap originalBitmap, int iAngle) {
                // The result's width is the source height and its height is the source width.
                Bitmap bhelp = new Bitmap(originalBitmap.Height, originalBitmap.Width);

                int w = bhelp.Width;
                int h = bhelp.Height;

                int oW = originalBitmap.Width;
                int oH = originalBitmap.Height;

                // h_1 is the last column of the result and w_1 its last row.
                int h_1 = w - 1;
                int w_1 = h - 1;
                BitmapData bSrcData = originalBitmap.LockBits(
                             new Rectangle(0, 0, oW, oH), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
                BitmapData bDev = bhelp.LockBits(
                            new Rectangle(0, 0, bhelp.Width, bhelp.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);

                // Indexing as row times width assumes each locked row is exactly width ints long.
                int* inP = (int*)bSrcData.Scan0.ToPointer();
                int* outP = (int*)bDev.Scan0.ToPointer();



                int j;

                switch (iAngle) {
                    case 90: {
                            for (int i = 0; i < oH; i++) {
                                // Source row i maps to result column h_1-i, and source column j to
                                // result row j. Example: in a 4×2 source, pixel (3,0) goes to
                                // offset (1-0)+3×2 = 7, which is (1,3) in the 2×4 result.
                                int offset_1 = h_1 - i;
                                for (j = 0; j < oW; j++) {
                                    int offset0 = j + i * oW;

                                    int offset1 = j;
                                    int offsetH = offset_1 + offset1 * w;
                                    outP[offsetH] = inP[offset0];
                                }
                            }
                            break;
                        }
                    case 270: {
                            for (int i = 0; i < oH; i++) {

                                int offset1 = i;
                                for (j = 0; j < oW; j++) {
                                    int offset0 = j + i * oW;

                                    // Source row i maps to result column i, and source column j to
                                    // result row w_1-j. The same pixel (3,0) lands at offset
                                    // 0+(3-3)×2 = 0.
                                    int offset_1 = w_1 - j;
                                    int offsetH = offset1 + offset_1 * w;
                                    outP[offsetH] = inP[offset0];
                                }
                            }
                            break;
                        }
                }
                // Both bitmaps must be unlocked before the result is used or the source is drawn
                // again.
                originalBitmap.UnlockBits(bSrcData);
                bhelp.UnlockBits(bDev);


                return bhelp;
            }
        }
    }
