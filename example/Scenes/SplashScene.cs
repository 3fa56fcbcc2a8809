using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Scene 0: the splash that starts the ads and loads the menu.
    public static class SplashScene
    {
        public static void Build()
        {
            AppodelReklama splash = Make.Add<AppodelReklama>("Splash");
            splash.sceneID = 1;
            splash.slider = Make.Add<Slider>("LoadingSlider", splash.transform);
        }
    }

    // "LoadingScene": the slider while a map loads.
    public static class LoadingSceneBuilder
    {
        public static void Build()
        {
            Loading loading = Make.Add<Loading>("Loading");
            loading.m_LoadingSlider = Make.Add<Slider>("LoadingSlider", loading.transform);
        }
    }
}
