/*
 * Turns a managed AdRequest into a native request object through the Externs bindings.
 * BuildAdRequest creates an empty native request, then copies keywords, test devices, each
 * optional field that is set, and extras into it, and returns the pointer.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.iOS
{
    // A collection of utility methods used internally.
    internal class Utils
    {
        // Builds an AdRequest and returns a pointer to a GADURequest.
        public static IntPtr BuildAdRequest(AdRequest request)
        {
            // Every later Externs call writes into this pointer, so it is created first.
            IntPtr requestPtr = Externs.GADUCreateRequest();

            foreach (string key in request.Keywords)
            {
                Externs.GADUAddKeyword(requestPtr, key);
            }

            foreach (string deviceId in request.TestDevices)
            {
                Externs.GADUAddTestDevice(requestPtr, deviceId);
            }

            // Birthday, gender and child-directed tagging are nullable; when unset they are
            // skipped and nothing is sent for them.
            if (request.Birthday != null)
            {
                DateTime birthday = (DateTime)request.Birthday;
                Externs.GADUSetBirthday(requestPtr, birthday.Year,
                                        birthday.Month, birthday.Day);
            }

            if (request.Gender != null)
            {
                // Gender goes across as its integer enum value.
                Externs.GADUSetGender(requestPtr, (int)request.Gender);
            }

            if (request.TagForChildDirectedTreatment != null)
            {
                Externs.GADUTagForChildDirectedTreatment(
                    requestPtr, (bool)request.TagForChildDirectedTreatment);
            }

            foreach (KeyValuePair<string, string> entry in request.Extras)
            {
                Externs.GADUSetExtra(requestPtr, entry.Key, entry.Value);
            }

            // A fixed agent string is set last, just before the pointer is returned.
            Externs.GADUSetRequestAgent(requestPtr, "unity-3.0.3");
            return requestPtr;
        }
    }
}
