using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System;

namespace FastPhotoResizerLib
{
    internal class resizer
    {
        //определяет новые размеры и создает новый файл
        public static void ResizeImage(int MaxWidth, int MaxHeight, string FileName)
        {
            string TempFileName = Path.GetTempFileName();//создаем временный файл
            // Example: "C:\a\img.jpg" becomes "C:\a\img(resize).jpg" in the same folder.
            string ResizeFileName = Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName) + "(resize)" + Path.GetExtension(FileName));//сохраняем обработанный файл под именем img+(resize)
            // Image.FromFile keeps its source file locked, so the image is read from a temporary
            // copy and the original stays free.
            // The images are disposed and the copy is deleted afterwards, even when loading fails.
            try
            {
                File.Copy(FileName, TempFileName, true);//копируем обработанный файл в временный для его редактирования
                using (Image Img = Bitmap.FromFile(TempFileName))
                using (Bitmap Bmp = (Bitmap)Img.Clone())//создаем объект фото из временного файла
                {
                    Size Dim = GetDimensions(MaxWidth, MaxHeight, Bmp);//размер получившегося фото
                    using (Bitmap Bmp2 = new Bitmap(Bmp, Dim))//создаем новое фото на основе фото и заданных размеров
                        Bmp2.Save(ResizeFileName, ImageFormat.Jpeg);//сохраняем под именем img+(resize)
                }
            }
            finally
            {
                File.Delete(TempFileName);
            }
        }

        //рассчитывает новые размеры для картинки, так чтобы она помещалась в хитбокс 
        public static Size GetDimensions(int MaxWidth, int MaxHeight, Bitmap Bmp)
        {
            int h = Bmp.Height, w;

            w = Bmp.Width;
            // Images already inside the box are returned unchanged and never scaled up.
            if (h <= MaxHeight && w <= MaxWidth)
                return new Size(w, h);

            // Try fitting to the width first. For 4000x3000 with a box of 1024, Ratio is 0.256 and
            // h becomes 768, giving 1024x768.
            float Ratio = ((float)MaxWidth) / ((float)w);
            if ((h * Ratio) <= MaxHeight)
            {
                h = (int)(h * Ratio);
                return new Size(MaxWidth, h);
            }

            // Height was the limit, so fit to it instead. For 3000x4000, width fitting gives 1365
            // > 1024, so Ratio is 0.256 and the result is 768x1024. The int casts truncate.
            Ratio = ((float)MaxHeight) / ((float)h);
            w = (int)(w * Ratio);
            return new Size(w, MaxHeight);
        }

        //определяет новые размеры и создает новый файл
        public static void ResizeImage(int Mpx, string FileName)
        {

            string TempFileName = Path.GetTempFileName();//создаем временный файл
            string ResizeFileName = Path.GetDirectoryName(FileName) + "\\" + Path.GetFileNameWithoutExtension(FileName) + "(resize)" + Path.GetExtension(FileName);//сохраняем обработанный файл под именем img+(resize)
            try
            {
                File.Copy(FileName, TempFileName, true);//копируем обработанный файл в временный для его редактирования
                using (Image Img = Bitmap.FromFile(TempFileName))
                using (Bitmap Bmp = (Bitmap)Img.Clone())//создаем объект фото из временного файла
                {
                    Size Dim = GetDimensions(Mpx, Bmp);//размер получившегося фото
                    // When the computed width is zero, nothing is saved.
                    if (Dim.Width == 0) return;
                    using (Bitmap Bmp2 = new Bitmap(Bmp, Dim))//создаем новое фото на основе фото и заданных размеров
                        Bmp2.Save(ResizeFileName, ImageFormat.Jpeg);//сохраняем под именем img+(resize)
                }
            }
            finally
            {
                File.Delete(TempFileName);
            }
        }

        //рассчитывает новые размеры для картинки исходя из заданного числа пикселей Mpx.
        public static Size GetDimensions(int Mpx, Bitmap Bmp)
        {
            int h = Bmp.Height, w;
            w = Bmp.Width;
            // Example: 4000x3000 with Mpx 3000000 gives 12000000 / 3000000 = 4, whose square root
            // is 2, so the result is 2000x1500. The ratio is never below 1, so an image already
            // within Mpx keeps its size. An Mpx of 0 gives 0x0.
            double Ratio = Math.Max(1, Math.Sqrt((double)(h*w)/Mpx));
            return new Size(Convert.ToInt32(w/ Ratio), Convert.ToInt32(h/ Ratio));
        }
    }
}
