// Stand-in for Xamarin.Auth's account store: accounts are kept in accounts.json in the app's
// personal folder, so a saved sign-in outlives the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Newtonsoft.Json;

namespace Xamarin.Auth
{
	/// <summary>
	/// Keeps accounts per service id as plain JSON in accounts.json under the personal folder, read
	/// and rewritten whole on each call; Create ignores its context, where Xamarin.Auth on Android
	/// keeps an encrypted key store.
	/// </summary>
	public class Account
	{
		public Account(string username)
		{
			Username = username;
		}

		public string Username { get; set; }
		public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
	}

	public abstract class AccountStore
	{
		public static AccountStore Create(Context context)
		{
			return new FileAccountStore();
		}

		public abstract IEnumerable<Account> FindAccountsForService(string serviceId);
		public abstract void Save(Account account, string serviceId);
		public abstract void Delete(Account account, string serviceId);

		class FileAccountStore : AccountStore
		{
			static string FilePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "accounts.json"); } }

			static Dictionary<string, List<Account>> Read()
			{
				return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, List<Account>>>(File.ReadAllText(FilePath)) : new Dictionary<string, List<Account>>();
			}

			static void Write(Dictionary<string, List<Account>> all)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				File.WriteAllText(FilePath, JsonConvert.SerializeObject(all));
			}

			public override IEnumerable<Account> FindAccountsForService(string serviceId)
			{
				List<Account> accounts;
				return Read().TryGetValue(serviceId, out accounts) ? accounts : new List<Account>();
			}

			public override void Save(Account account, string serviceId)
			{
				var all = Read();
				List<Account> accounts;
				if (!all.TryGetValue(serviceId, out accounts))
					all[serviceId] = accounts = new List<Account>();
				accounts.RemoveAll(a => a.Username == account.Username);
				accounts.Add(account);
				Write(all);
			}

			public override void Delete(Account account, string serviceId)
			{
				var all = Read();
				List<Account> accounts;
				if (all.TryGetValue(serviceId, out accounts))
					accounts.RemoveAll(a => a.Username == account.Username);
				Write(all);
			}
		}
	}
}
