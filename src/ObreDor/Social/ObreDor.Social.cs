/*
 * Wraps four cloud functions behind callbacks. Each method builds the function's parameters, with
 * SaveUser taking them from LeaderboardUser.Save, then hands the outcome to its callback through
 * CallCallback. The methods share no state and may be called in any order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Parse;

namespace ObreDor.Social
{
	/// <summary>
	/// Every call runs a cloud function and delivers its reply on the main thread, so callbacks may
	/// use Unity objects. A failed call delivers null.
	/// </summary>
	public class ParseServer : MonoBehaviour
	{
		public void SaveUser(LeaderboardUser player, System.Action<ParseObject> callback)
		{
			// Whatever Save returns is passed straight through as the cloud function's parameters.
			var data = player.Save();

			ParseCloud.CallFunctionAsync<ParseObject>("updateUser", data).OnMainThread().Then(
				t=>
				{
					callback.CallCallback(t.IsFaulted ? null : t.Result);
				});
		}

		public void SaveWeeklyResult(string id, int result, System.Action<ParseObject> callback)
		{
			var data = new Dictionary<string, object>()
			{
				{"userId", id},
				{"result", result},
			};

			ParseCloud.CallFunctionAsync<ParseObject>("updateWeeklyResult", data).OnMainThread().Then(
				t=>
				{
					var res = t.IsFaulted ? null : t.Result;
					callback.CallCallback(res);
				});
		}
		
		public void GetWeeklyResult(string id, IEnumerable<string> ids, System.Action<Dictionary<string, object>> callback)
		{
			var data = new Dictionary<string, object>()
			{
				{"userId", id},
				{"userIds", ids},
			};

			// The reply dictionary is passed on exactly as the server shaped it.
			ParseCloud.CallFunctionAsync<Dictionary<string, object>>("getUserPrizes", data).OnMainThread().Then(
				t=>
				{
					var res = t.IsFaulted ? null : t.Result;
					callback.CallCallback(res);
				} );
		}

		public void GetUsers(IEnumerable<string> ids, string orderKey, System.Action<List<ParseObject>> callback)
		{
			var data = new Dictionary<string, object>()
			{
				{"userIds", ids},
				{"orderKey", orderKey},
			};
			// The reply is requested as an untyped list and converted element by element below.
			ParseCloud.CallFunctionAsync<List<object>>("getUsers", data).OnMainThread().Then(t=>
				{
					// Reading Result on a faulted task throws, so the fault is reported and the
					// method returns before the loop.
					if (t.IsFaulted) { callback.CallCallback(null); return; }
					var users = new List<ParseObject>();
					foreach(var e in t.Result)
					{
						// An element that is not a ParseObject is added as null, so the list keeps
						// the reply's length and order.
						users.Add(e as ParseObject);
					}

					callback.CallCallback(users);
				});
		}
	}
}
