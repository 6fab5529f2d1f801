// Stand-in for the Parse SDK and the game's Parse server: there is no server here, so ParseCloud runs the game's
// four cloud functions in memory (updateUser, updateWeeklyResult, getUserPrizes, getUsers) and logs each call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    /// <summary>
    /// Only a bag of fields with a class name: unlike the SDK's ParseObject, it has no ObjectId and
    /// cannot be saved or fetched.
    /// </summary>
    public class ParseObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        public object this[string key] { get => fields[key]; set => fields[key] = value; }

        public bool ContainsKey(string key) => fields.ContainsKey(key);

        public T Get<T>(string key) => (T)Convert.ChangeType(fields[key], typeof(T));
    }

    public static class ParseCloud
    {
        static readonly Dictionary<string, ParseObject> users = new Dictionary<string, ParseObject>();
        static readonly Dictionary<string, ParseObject> weeklyResults = new Dictionary<string, ParseObject>();

        public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
        {
            Debug.Log("parse " + name + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + (p.Value is IEnumerable<string> ids ? string.Join("/", ids) : p.Value))));
            string userId = parameters.TryGetValue("userId", out object id) ? (string)id : null;
            IEnumerable<string> userIds = parameters.TryGetValue("userIds", out object ids) ? (IEnumerable<string>)ids : null;
            object result;
            switch (name)
            {
                case "updateUser":
                    ParseObject user = users.GetValueOrDefault(userId) ?? (users[userId] = new ParseObject("User"));
                    foreach (var field in parameters) user[field.Key] = field.Value;
                    result = user;
                    break;
                case "updateWeeklyResult":
                    ParseObject week = weeklyResults.GetValueOrDefault(userId) ?? (weeklyResults[userId] = new ParseObject("WeeklyResult"));
                    week["userId"] = userId;
                    // The week keeps the user's best result.
                    if (!week.ContainsKey("result") || week.Get<int>("result") < Convert.ToInt32(parameters["result"])) week["result"] = parameters["result"];
                    result = week;
                    break;
                case "getUserPrizes":
                    result = userIds.Where(weeklyResults.ContainsKey).ToDictionary(u => u, u => weeklyResults[u]["result"]);
                    break;
                case "getUsers":
                    string orderKey = (string)parameters["orderKey"];
                    result = userIds.Where(users.ContainsKey).Select(u => users[u]).OrderByDescending(u => Convert.ToDouble(u[orderKey])).Cast<object>().ToList();
                    break;
                default:
                    return Task.FromException<T>(new InvalidOperationException("no cloud function " + name));
            }
            // The task comes back already finished, while the SDK's task completes only when the
            // server answers.
            return Task.FromResult((T)result);
        }
    }
}
