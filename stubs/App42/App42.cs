// Stand-in for the App42 cloud backend and its C# SDK: users, JSON document storage, custom code,
// file upload and push registration, kept in memory. Every call answers its callback before it
// returns. The API key and secret are settings that it does not check.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using com.shephertz.app42.paas.sdk.csharp.customcode;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
    public interface App42CallBack
    {
        void OnSuccess(object response);
        void OnException(Exception e);
    }

    public class App42Exception : Exception
    {
        readonly int appErrorCode;

        public App42Exception(int appErrorCode, string message) : base(message) { this.appErrorCode = appErrorCode; }

        public int GetAppErrorCode() { return appErrorCode; }
    }

    /// <summary>The backend's data, in memory.</summary>
    public static class App42Cloud
    {
        public const int USER_NOT_AUTHENTICATED = 2002, USER_EXISTS = 2001, NO_DOCUMENT = 2601, NO_CUSTOM_CODE = 1400;

        internal static Dictionary<string, User> users = new Dictionary<string, User>();
        internal static Dictionary<string, string> passwords = new Dictionary<string, string>();
        /// <summary>JSON documents by "db/collection".</summary>
        public static Dictionary<string, List<string>> documents = new Dictionary<string, List<string>>();
        public static List<string> pushDevices = new List<string>();
        /// <summary>The latest app version that the custom code AppVersionCheck answers: the version this build ships.</summary>
        public static string latestAppVersion = "1.0.0";

        public static void LockUser(string userName) { users[userName].accountLocked = true; }

        public static void Reset()
        {
            users.Clear();
            passwords.Clear();
            documents.Clear();
            pushDevices.Clear();
        }

        /// <summary>Answers the callback, with App42Exception(errorCode) when errorCode is not 0, and
        /// prints the answer for the host.</summary>
        internal static void Reply(App42CallBack callBack, string call, object response, int errorCode = 0, string message = "")
        {
            UnityEngine.Debug.Log("App42 " + call + ": " + (errorCode == 0 ? "success" : "error " + errorCode + " " + message));
            if (errorCode == 0)
                callBack.OnSuccess(response);
            else
                callBack.OnException(new App42Exception(errorCode, message));
        }

        internal static List<string> Collection(string db, string collection)
        {
            string key = db + "/" + collection;
            if (!documents.ContainsKey(key)) documents[key] = new List<string>();
            return documents[key];
        }
    }

    public class ServiceAPI
    {
        public ServiceAPI(string apiKey, string secretKey) { }

        public UserService BuildUserService() { return new UserService(); }
        public StorageService BuildStorageService() { return new StorageService(); }
        public CustomCodeService BuildCustomCodeService() { return new CustomCodeService(); }
        public UploadService BuildUploadService() { return new UploadService(); }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.user
{
    public class User
    {
        public string userName, email;
        internal bool accountLocked;

        public bool IsAccountLocked() { return accountLocked; }
    }

    public class UserService
    {
        public void CreateUser(string userName, string password, string email, App42CallBack callBack)
        {
            if (App42Cloud.users.ContainsKey(userName))
            {
                App42Cloud.Reply(callBack, "CreateUser " + userName, null, App42Cloud.USER_EXISTS, "user exists");
                return;
            }
            App42Cloud.users[userName] = new User { userName = userName, email = email };
            App42Cloud.passwords[userName] = password;
            App42Cloud.Reply(callBack, "CreateUser " + userName, App42Cloud.users[userName]);
        }

        public void Authenticate(string userName, string password, App42CallBack callBack)
        {
            if (App42Cloud.passwords.TryGetValue(userName, out string stored) && stored == password)
                App42Cloud.Reply(callBack, "Authenticate " + userName, App42Cloud.users[userName]);
            else
                App42Cloud.Reply(callBack, "Authenticate " + userName, null, App42Cloud.USER_NOT_AUTHENTICATED, "user name or password did not match");
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
    public class Storage
    {
        public List<string> jsonDocs = new List<string>();
    }

    public class StorageService
    {
        public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
        {
            App42Cloud.Collection(dbName, collectionName).Add(json);
            var storage = new Storage();
            storage.jsonDocs.Add(json);
            App42Cloud.Reply(callBack, "InsertJSONDocument " + json, storage);
        }

        public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
        {
            Answer(Matching(dbName, collectionName, key, value, null), "FindDocumentByKeyValue " + value, callBack);
        }

        public void UpdateDocumentByKeyValue(string dbName, string collectionName, string key, string value, string json, App42CallBack callBack)
        {
            Answer(Matching(dbName, collectionName, key, value, json), "UpdateDocumentByKeyValue " + json, callBack);
        }

        /// <summary>The documents whose key holds value; with newJson each is replaced by it.</summary>
        static Storage Matching(string dbName, string collectionName, string key, string value, string newJson)
        {
            var storage = new Storage();
            List<string> docs = App42Cloud.Collection(dbName, collectionName);
            for (int i = 0; i < docs.Count; i++)
                if (JSON.Parse(docs[i])[key].Value == value)
                {
                    if (newJson != null) docs[i] = newJson;
                    storage.jsonDocs.Add(docs[i]);
                }
            return storage;
        }

        static void Answer(Storage storage, string call, App42CallBack callBack)
        {
            App42Cloud.Reply(callBack, call, storage, storage.jsonDocs.Count == 0 ? App42Cloud.NO_DOCUMENT : 0, "no document");
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.customcode
{
    public class CustomCodeService
    {
        /// <summary>The one custom code on the server: AppVersionCheck answers {"latestVersion": ...}.</summary>
        public void RunJavaCode(string name, JSONClass requestBody, App42CallBack callBack)
        {
            // The answer is always App42Cloud.latestAppVersion, and requestBody is only logged.
            // App42 instead runs the Java code deployed under that name with the body it is given.
            var answer = new JSONClass();
            answer.Add("latestVersion", App42Cloud.latestAppVersion);
            App42Cloud.Reply(callBack, "RunJavaCode " + name + " " + requestBody + " -> " + answer, answer, name == "AppVersionCheck" ? 0 : App42Cloud.NO_CUSTOM_CODE, "no custom code");
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
    public class Upload
    {
        public string url;
    }

    public class UploadService
    {
        /// <summary>Keeps a copy of the file for the user and answers the address it can be read from.</summary>
        public void UploadFileForUser(string name, string userName, string filePath, string fileType, string description, App42CallBack callBack)
        {
            if (!File.Exists(filePath))
            {
                App42Cloud.Reply(callBack, "UploadFileForUser " + name, null, App42Cloud.NO_DOCUMENT, "no file");
                return;
            }
            // The file is copied into a local temp folder and its file URI is answered. App42
            // instead stores the upload on its own servers and answers the address there.
            string dir = Path.Combine(Path.GetTempPath(), "app42-files", userName);
            Directory.CreateDirectory(dir);
            string stored = Path.Combine(dir, name);
            File.Copy(filePath, stored, true);
            App42Cloud.Reply(callBack, "UploadFileForUser " + name, new Upload { url = new Uri(stored).AbsoluteUri });
        }
    }
}

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
    using UnityEngine;

    public class PushNotificationAndroid : MonoBehaviour
    {
        public string country;

        public void CallAndroidAPIGetCountry() { country = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName; }

        public void RegisterForPush()
        {
            Debug.Log("App42 RegisterForPush " + SystemInfo.deviceUniqueIdentifier);
            if (!App42Cloud.pushDevices.Contains(SystemInfo.deviceUniqueIdentifier))
                App42Cloud.pushDevices.Add(SystemInfo.deviceUniqueIdentifier);
        }
    }
}
