/*
 * Static Android helpers that disable an EditText, encode an image file as Base64, download an
 * image bitmap, and check email, phone and non-blank text.
 */
using Android.Graphics;
using Android.Util;
using Android.Widget;
using System;
using System.IO;
using System.Net;
using Android.Content;
using Android.Runtime;
using Newtonsoft.Json;
using Cytalio.Models.Api;

namespace Cytalio.Droid.Tools
{
    public class Helper
    {
        public static void DisableEditText(EditText editText)
        {
            editText.Focusable = false;
            editText.Enabled = false;
            editText.SetCursorVisible(false);
            editText.KeyListener = null;
            editText.SetBackgroundColor(Color.Transparent);
        }

        public static string ImageToBase64(string path, string ext)
        {
            // PNG files are decoded as ARGB_8888 without dithering and re-encoded as PNG; any
            // other extension is decoded with defaults and re-encoded as JPEG.
            Bitmap.CompressFormat type = null;
            Bitmap image = null;
            if (ext == "png")
            {
                var options = new BitmapFactory.Options();
                options.InPreferredConfig = Bitmap.Config.Argb8888;
                options.InDither = false;
                type = Bitmap.CompressFormat.Png;
                image = BitmapFactory.DecodeFile(path, options);
            }
            else
            {
                type = Bitmap.CompressFormat.Jpeg;
                image = BitmapFactory.DecodeFile(path);
            }
            // DecodeFile returns null for a missing or undecodable file; Compress on that null
            // throws, the catch handles it, and the method returns null.
            try
            {
                MemoryStream stream = new MemoryStream();
                // Quality 100; PNG is lossless and ignores this value.
                image.Compress(type, 100, stream);
                return Android.Util.Base64.EncodeToString(stream.ToArray(), Base64Flags.Default);
            }
            catch (NullReferenceException e)
            {
            }

            return null;
        }
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;
            try {
                using (var webClient = new System.Net.WebClient())
                {
                    // DownloadData blocks until the whole body arrives, so this must run off the
                    // UI thread; a WebException leaves the result null.
                    var imageBytes = webClient.DownloadData(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            } catch(WebException ex) {}

            return imageBitmap;
        }

        public static bool IsValidEmail(string email)
        {
            return Android.Util.Patterns.EmailAddress.Matcher(email).Matches();
        }
        public static bool IsValidPhone(string phone)
        {
            return Android.Util.Patterns.Phone.Matcher(phone).Matches();
        }

        public static bool IsValidString(string str)
        {
            // Whitespace-only text is invalid, e.g. "  " trims to empty; a null argument throws
            // from Trim.
            return !string.IsNullOrEmpty(str.Trim());
        }
    }
}
