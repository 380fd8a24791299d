/*
 * Checks two plugin helpers: that Utils.BuildAdRequest passes each set AdRequest value to the
 * native side as recorded lines, and that MonoSingleton creates and initialises an instance only
 * when none exists in the scene.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;
using Xunit;

// The engine's state (scene, time, PlayerPrefs) is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    [Fact]
    public void BuildAdRequestCopiesTheSetValuesInOrder()
    {
        AdRequest request = new AdRequest
        {
            Keywords = new List<string> { "driving", "school" },
            TestDevices = new List<string> { "device-1" },
            Birthday = new DateTime(1990, 5, 17, 13, 45, 0),
            Gender = GoogleMobileAds.Api.Gender.Female,
            TagForChildDirectedTreatment = true,
            Extras = new Dictionary<string, string> { { "color_bg", "FFFFFF" } },
        };

        IntPtr built = Utils.BuildAdRequest(request);

        // Only the birthday's date gets through and Female goes over as 2; an empty request
        // records no lines, so unset values are skipped.
        Assert.Equal(new[] { "keyword driving", "keyword school", "test device device-1", "birthday 1990 5 17", "gender 2", "child directed True", "extra color_bg=FFFFFF" }, Externs.requests[built]);
        Assert.Empty(Externs.requests[Utils.BuildAdRequest(new AdRequest())]);
    }

    class Created : MonoSingleton<Created>
    {
        public int inits;

        public override void Init()
        {
            inits++;
        }
    }

    class Placed : MonoSingleton<Placed>
    {
        public bool initialised;

        public override void Init()
        {
            initialised = true;
        }
    }

    [Fact]
    public void MonoSingletonCreatesOneOnlyWhenNoneIsInTheScene()
    {
        Created created = Created.instance;
        // A created singleton gets a new GameObject named after its type, with + marking the
        // nested class.
        Assert.Equal("Singleton of PluginTests+Created", created.name);
        Assert.Same(created, Created.instance);
        Assert.Equal(1, created.inits);

        Placed placed = new GameObject("Placed").AddComponent<Placed>();
        Assert.Same(placed, Placed.instance);
        // A component already in the scene is returned as the instance without Init being run.
        Assert.False(placed.initialised);
    }
}
