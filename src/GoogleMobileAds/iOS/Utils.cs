/*
 * Copies a managed ad request into a native request handle, one externally declared call per
 * setting, and returns the handle to the caller. Keywords, test devices and extras are sent one
 * entry at a time in collection order. The birthday, gender and child-directed flag are sent only
 * when they are set, so unset values are never passed to the native request.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.iOS
{
    class Utils
    {
        public static System.IntPtr BuildAdRequest(AdRequest request)
        {
                        // Every later call writes into this handle, so it has to exist before any
                        // setting is added.
                        System.IntPtr buildRequestID = Externs.GADUCreateRequest();
            
                        foreach (string keyword in request.Keywords)
                        {
                                Externs.GADUAddKeyword(buildRequestID, keyword);
                        }
            
                        foreach (string testDevice in request.TestDevices)
                        {
                                Externs.GADUAddTestDevice(buildRequestID, testDevice);
                        }
            
                        if (request.Birthday != null)
                        {
                                // The nullable date is split into whole year, month and day
                                // numbers; the time of day is not sent.
                                var birthday = (System.DateTime)request.Birthday;
                                Externs.GADUSetBirthday(
                                        buildRequestID, birthday.Year, birthday.Month, birthday.Day);
                        }
            
                        if (request.Gender != null)
                        {
                                Externs.GADUSetGender(buildRequestID, (int)request.Gender);
                        }
            
                        if (request.TagForChildDirectedTreatment != null)
                        {
                                Externs.GADUTagForChildDirectedTreatment(
                                        buildRequestID, (bool)request.TagForChildDirectedTreatment);
                        }
            
                        foreach (System.Collections.Generic.KeyValuePair<string, string> extra in request.Extras)
                        {
                                Externs.GADUSetExtra(
                                        buildRequestID, extra.Key, extra.Value);
                        }
            
                        return buildRequestID;
        }
    }
}
