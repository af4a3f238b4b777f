/*
 * Holds a single shared instance with ad flags, bought product ids and a record of when
 * interstitial ads were shown. Initialize loads that record from two binary files in the cache
 * folder. Both ShouldDisplay properties return false whatever the record holds.
 * WriteInterstitialDetails stores a count followed by one 64-bit value per time, and
 * ReadInterstitialDetails reads them back in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
	public sealed class AdManager
	{
		static readonly AdManager _Instance = new AdManager();

		public static Boolean AreAdsDisabledForTestCloud = false;
		public static List<String> PurchasedProductIds = new List<String>();
		public static Boolean InTestingMode = true;
		/// <summary>
		/// Starts one day before the instance is built, and keeps that value when no saved file is
		/// found.
		/// </summary>
		DateTime LastInterstitialDisplay = DateTime.UtcNow.AddDays(-1);
		List<DateTime> InterstitialHistory = new List<DateTime> ();

		public AdManager () {}

		public static AdManager Instance {
			get { return _Instance; }
		}

		/// <summary>
		/// Reads the saved display times into the shared instance and is the only place they are
		/// loaded.
		/// </summary>
		public static void Initialize()
		{
			_Instance.ReadInterstitialDetails();
		}

		public static Boolean ShouldDisplayInterstitial {
			get {
				return false;
			}
		}

		public static Boolean ShouldDisplayBanner {
			get {
				return false;
			}
		}

		void WriteInterstitialDetails()
		{
			try
			{
				using (Stream fileStream = File.Open(FileManager.InterstitialHistoryPath, FileMode.Create))
				using (var writer = new BinaryWriter(fileStream))
				{
					// The count goes first as an Int32 because ReadInterstitialDetails reads it
					// with ReadInt32 before reading that many Int64 values.
					writer.Write(_Instance.InterstitialHistory.Count);
					// ToBinary keeps each value's DateTimeKind, so UTC times come back as UTC
					// through FromBinary.
					foreach (var display in _Instance.InterstitialHistory)
						writer.Write(display.ToBinary());
				}
				using (Stream fileStream = File.Open(FileManager.LastInterstitialDisplayPath, FileMode.Create))
				using (var writer = new BinaryWriter(fileStream))
				{
					writer.Write(_Instance.LastInterstitialDisplay.ToBinary());
				}
			} 
			catch (IOException) {}
		}

		void ReadInterstitialDetails()
		{
			try
			{
				if (File.Exists(FileManager.InterstitialHistoryPath))
				{
					using (Stream fileStream = File.Open(FileManager.InterstitialHistoryPath, FileMode.Open))
					using (var reader = new BinaryReader(fileStream))
					{
						// Entries go into a local list that replaces the history only after all of
						// them are read. A truncated file raises EndOfStreamException, which is an
						// IOException, so the old history stays.
						var history = new List<DateTime>();
						var count = reader.ReadInt32();
						for (var i = 0; i < count; i++)
							history.Add(DateTime.FromBinary(reader.ReadInt64()));
						_Instance.InterstitialHistory = history;
					}
				}
				if (File.Exists(FileManager.LastInterstitialDisplayPath))
				{
					using (Stream fileStream = File.Open(FileManager.LastInterstitialDisplayPath, FileMode.Open))
					using (var reader = new BinaryReader(fileStream))
					{
						_Instance.LastInterstitialDisplay = DateTime.FromBinary(reader.ReadInt64());
					}
				}
			} 
			catch (IOException) {}
			catch (ArgumentException) {}
		}

		public static void DisableAdsForTestCloud()
		{
			AreAdsDisabledForTestCloud = true;
		}


	}
}
