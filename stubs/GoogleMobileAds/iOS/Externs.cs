// Stand-in for the native iOS ads SDK, whose library can't load here: each native request is a
// list of the values set on it, in order, kept by its handle so that a caller can read it back.
// No ad is ever served.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.iOS
{
    class Externs
    {
        internal static readonly Dictionary<IntPtr, List<string>> requests = new Dictionary<IntPtr, List<string>>();

        public static IntPtr GADUCreateRequest()
        {
            IntPtr request = new IntPtr(requests.Count + 1);
            requests[request] = new List<string>();
            return request;
        }

        public static void GADUAddKeyword(IntPtr request, string keyword)
        {
            requests[request].Add("keyword " + keyword);
        }

        public static void GADUAddTestDevice(IntPtr request, string deviceId)
        {
            requests[request].Add("test device " + deviceId);
        }

        public static void GADUSetBirthday(IntPtr request, int year, int month, int day)
        {
            requests[request].Add("birthday " + year + " " + month + " " + day);
        }

        public static void GADUSetGender(IntPtr request, int genderCode)
        {
            requests[request].Add("gender " + genderCode);
        }

        public static void GADUTagForChildDirectedTreatment(IntPtr request, bool childDirectedTreatment)
        {
            requests[request].Add("child directed " + childDirectedTreatment);
        }

        public static void GADUSetExtra(IntPtr request, string key, string value)
        {
            requests[request].Add("extra " + key + "=" + value);
        }
    }
}
