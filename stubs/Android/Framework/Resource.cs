// Stand-in for Mono.Android's framework R class (Android.Resource): the framework ids the app and layouts use (@android:id/...).
namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
            public const int Message = 0x0102000b;
            public const int Tabcontent = 0x01020011;
            public const int Tabs = 0x01020013;
        }
        // A class, not a static one: `using static Android.Resource;` makes `Drawable` name this type (ImagePagerAdapter.cs).
        public partial class Drawable { }
    }
}
