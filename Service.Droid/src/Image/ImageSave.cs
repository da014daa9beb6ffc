/*
 * Writes JPEG bytes to a new file in an images folder under the public Pictures directory and asks
 * the media scanner to index it. The outcome is always reported through
 * Resolver.OnImageSaveFinish, and failures are passed to ErrorHandler.
 */
using System;
using System.Globalization;
using System.IO;
using Android.Content;
using Android.Net;
using Android.OS;
using Domain;
using Domain.BL.Error;
using Domain.BL.Image;
using Java.IO;
using Xamarin.Forms;

namespace Service.Droid.Image
{
	public class ImageSave : IImageSave
	{
		public ImageSave()
		{

		}

        public void SaveImageToStorage(byte[] image)
        {
            bool result = false;

			Java.IO.File mediaStorageDir = new Java.IO.File(
				 Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath + "/images/");
			/* Create the storage directory if it does not exist */
			if (!mediaStorageDir.Exists())
			{
				// Mkdir creates only the final folder; if it cannot, the write below throws and is
				// handled there.
				mediaStorageDir.Mkdir();
			}
			// The 17-digit millisecond timestamp is the file name, so two saves in the same
			// millisecond share a name, and the later write replaces the earlier file.
			string filename = DateTime.Now.ToString("yyyyMMddHHmmssfff", new CultureInfo("en-US")) + ".jpg";
			string filePath = System.IO.Path.Combine(mediaStorageDir.AbsolutePath, filename);


			try
			{
				System.IO.File.WriteAllBytes(filePath, image);
			    
				// The scan broadcast makes the new file visible to gallery apps.
				Intent i = new Intent(Intent.ActionMediaScannerScanFile);
				i.SetData(Android.Net.Uri.FromFile(new Java.IO.File(filePath)));
                Xamarin.Forms.Forms.Context.SendBroadcast(i);

                result = true;
                
			}
			catch (System.Exception ex)
			{
				ErrorHandler.Handle(ex);
			}
			finally 
			{
                // Runs on both success and failure; result is true only when the write and the
                // broadcast both completed.
                Resolver.OnImageSaveFinish(this, new HandleImageEventArgs(result));
			}

        }
	}
}
