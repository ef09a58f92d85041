/*
 * Builds KML Style objects for the SharpKml DOM from a fixed set of identifiers and icon
 * addresses. Each string is read once from StringTable by an integer key when the class is first
 * initialized. Each factory then pairs one Id field with the icon field of the same number. A
 * CreateStyleNN call returns a new Style carrying that Id, an icon link built from the matching
 * icon string, a label scale chosen by the caller, and the balloon text shared by all styles.
 * Three internal arrays gather seven Ids apiece so other code can treat those styles as a group,
 * and they rely on the Id fields already being loaded.
 */
namespace AliasEditor
{
    using SharpKml.Dom;
    using System;

    /// <summary>
    /// The factories read only readonly string fields and build a fresh object graph on every call,
    /// so a caller can change one returned Style, its IconStyle or its LabelStyle without affecting
    /// any other Style this class hands out.
    /// </summary>
    public class StyleCatalog
    {
        /// <summary>
        /// Balloon text placed into every Style built below. Each Style gets its own BalloonStyle
        /// object, but all of them hold this same string. All fields in this block are filled once,
        /// during type initialization. If StringTable.ReadString throws for any of them, the first
        /// use of StyleCatalog fails with a TypeInitializationException rather than a plain error
        /// from ReadString.
        /// </summary>
        public static readonly string BalloonText = StringTable.ReadString(55552);
        /// <summary>
        /// Style Id fields, each read from StringTable under its own key. Static initializers run
        /// in the order they are written, so the scrambled numbering in the names only affects
        /// which key each field reads. Callers match on these values, so changing a key changes the
        /// Id written into every Style built from it.
        /// </summary>
        public static readonly string Style01Id = StringTable.ReadString(55774);
        public static readonly string Style04Id = StringTable.ReadString(55813);
        public static readonly string Style02Id = StringTable.ReadString(55848);
        public static readonly string Style03Id = StringTable.ReadString(55889);
        public static readonly string Style06Id = StringTable.ReadString(55930);
        public static readonly string Style05Id = StringTable.ReadString(55971);
        public static readonly string Style15Id = StringTable.ReadString(56010);
        public static readonly string Style18Id = StringTable.ReadString(56053);
        public static readonly string UnusedStyleIdA = StringTable.ReadString(56092);
        public static readonly string Style17Id = StringTable.ReadString(56137);
        public static readonly string Style16Id = StringTable.ReadString(56182);
        public static readonly string Style19Id = StringTable.ReadString(56227);
        public static readonly string UnusedStyleIdB = StringTable.ReadString(56270);
        public static readonly string UnusedStyleIdC = StringTable.ReadString(56311);
        public static readonly string Style20Id = StringTable.ReadString(56352);
        public static readonly string Style24Id = StringTable.ReadString(56393);
        public static readonly string Style22Id = StringTable.ReadString(56430);
        public static readonly string Style23Id = StringTable.ReadString(56473);
        public static readonly string Style21Id = StringTable.ReadString(56516);
        public static readonly string Style25Id = StringTable.ReadString(56559);
        public static readonly string Style26Id = StringTable.ReadString(56600);
        public static readonly string Style27Id = StringTable.ReadString(56641);
        public static readonly string Style07Id = StringTable.ReadString(56680);
        public static readonly string Style11Id = StringTable.ReadString(56725);
        public static readonly string Style09Id = StringTable.ReadString(56766);
        public static readonly string Style10Id = StringTable.ReadString(56813);
        public static readonly string Style08Id = StringTable.ReadString(56860);
        public static readonly string Style12Id = StringTable.ReadString(56907);
        public static readonly string Style13Id = StringTable.ReadString(56952);
        public static readonly string Style14Id = StringTable.ReadString(56997);
        public static readonly string Style32Id = StringTable.ReadString(57040);
        public static readonly string Style30Id = StringTable.ReadString(57073);
        public static readonly string Style33Id = StringTable.ReadString(57102);
        public static readonly string Style31Id = StringTable.ReadString(57137);
        public static readonly string Style29Id = StringTable.ReadString(57172);
        public static readonly string Style28Id = StringTable.ReadString(57207);
        public static readonly string Style34Id = StringTable.ReadString(57240);
        public static readonly string Style35Id = StringTable.ReadString(57271);
        public static readonly string Style36Id = StringTable.ReadString(57302);
        public static readonly string Style37Id = StringTable.ReadString(57345);
        public static readonly string Style38Id = StringTable.ReadString(57384);
        /// <summary>
        /// Icon addresses, one per Id field with the same number. Each factory passes its address
        /// to new Uri. A null value makes that factory throw ArgumentNullException, and a string
        /// that is not an absolute URI makes it throw UriFormatException. In both cases no Style is
        /// returned, and the other factories are unaffected.
        /// </summary>
        public static readonly string Style01IconUrl = StringTable.ReadString(57413);
        public static readonly string Style04IconUrl = StringTable.ReadString(57526);
        public static readonly string Style02IconUrl = StringTable.ReadString(57639);
        public static readonly string Style03IconUrl = StringTable.ReadString(57758);
        public static readonly string Style06IconUrl = StringTable.ReadString(57875);
        public static readonly string Style05IconUrl = StringTable.ReadString(57988);
        public static readonly string Style15IconUrl = StringTable.ReadString(58101);
        public static readonly string Style18IconUrl = StringTable.ReadString(58216);
        public static readonly string UnusedIconUrl = StringTable.ReadString(58331);
        public static readonly string Style17IconUrl = StringTable.ReadString(58452);
        public static readonly string Style16IconUrl = StringTable.ReadString(58571);
        public static readonly string Style19IconUrl = StringTable.ReadString(58686);
        public static readonly string Style20IconUrl = StringTable.ReadString(58801);
        public static readonly string Style24IconUrl = StringTable.ReadString(58914);
        public static readonly string Style22IconUrl = StringTable.ReadString(59027);
        public static readonly string Style23IconUrl = StringTable.ReadString(59146);
        public static readonly string Style21IconUrl = StringTable.ReadString(59263);
        public static readonly string Style25IconUrl = StringTable.ReadString(59376);
        public static readonly string Style26IconUrl = StringTable.ReadString(59489);
        public static readonly string Style27IconUrl = StringTable.ReadString(59604);
        public static readonly string Style07IconUrl = StringTable.ReadString(59717);
        public static readonly string Style11IconUrl = StringTable.ReadString(59834);
        public static readonly string Style09IconUrl = StringTable.ReadString(59951);
        public static readonly string Style10IconUrl = StringTable.ReadString(60074);
        public static readonly string Style08IconUrl = StringTable.ReadString(60195);
        public static readonly string Style12IconUrl = StringTable.ReadString(60312);
        public static readonly string Style13IconUrl = StringTable.ReadString(60429);
        public static readonly string Style14IconUrl = StringTable.ReadString(60548);
        public static readonly string Style32IconUrl = StringTable.ReadString(60665);
        public static readonly string Style30IconUrl = StringTable.ReadString(60784);
        public static readonly string Style33IconUrl = StringTable.ReadString(60903);
        public static readonly string Style31IconUrl = StringTable.ReadString(61028);
        public static readonly string Style29IconUrl = StringTable.ReadString(61151);
        public static readonly string Style28IconUrl = StringTable.ReadString(61270);
        public static readonly string Style34IconUrl = StringTable.ReadString(61389);
        public static readonly string Style35IconUrl = StringTable.ReadString(61510);
        public static readonly string Style36IconUrl = StringTable.ReadString(61631);
        public static readonly string Style37IconUrl = StringTable.ReadString(61746);
        public static readonly string Style38IconUrl = StringTable.ReadString(61861);
        /// <summary>
        /// Seven Ids kept in the listed order, which is not numeric order. The group holds
        /// Style28Id through Style35Id except Style30Id. This initializer and the two below must
        /// stay beneath the Id fields they read. A static field read before its own initializer has
        /// run still holds null, and the array would keep that null.
        /// </summary>
        internal static string[] StyleIdGroupOne = new string[] { Style32Id, Style31Id, Style34Id, Style35Id, Style29Id, Style33Id, Style28Id };
        /// <summary>
        /// Seven Ids taken from Style07Id through Style14Id, leaving out Style11Id. Style07Id comes
        /// first and Style12Id last.
        /// </summary>
        internal static string[] StyleIdGroupTwo = new string[] { Style07Id, Style10Id, Style13Id, Style14Id, Style08Id, Style09Id, Style12Id };
        /// <summary>
        /// Seven Ids taken from Style20Id through Style27Id, leaving out Style24Id. Style20Id comes
        /// first and Style25Id last.
        /// </summary>
        internal static string[] StyleIdGroupThree = new string[] { Style20Id, Style23Id, Style26Id, Style27Id, Style21Id, Style22Id, Style25Id };

        /// <summary>
        /// Every member is static, so an instance carries no state. The factories and arrays are
        /// reached through the type name, and constructing a StyleCatalog adds nothing to them.
        /// </summary>
        public StyleCatalog()
        {
        }

        /// <summary>
        /// Every CreateStyleNN follows one pattern: the Id comes from StyleNNId, the icon link from
        /// StyleNNIconUrl, the label scale from the argument, and the balloon text from
        /// BalloonText. With the default labelScale of 0.0 the label is sized to zero. For example,
        /// CreateStyle01(1.0) yields the same Style with LabelStyle.Scale set to 1.0 instead.
        /// </summary>
        public static Style CreateStyle01(double labelScale = 0.0)
        {
            // LabelStyle.Scale is a nullable double, so the argument is wrapped and always set
            // explicitly, even when it is 0.0. Scale is therefore never left null here. The icon
            // string is parsed into a new Uri on each call rather than once for the class.
            return new Style { Id = Style01Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style01IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style02Id is in none of the three Id arrays, and neither are the Ids of CreateStyle01
        /// through CreateStyle06. Code that walks those arrays never reaches these styles.
        /// </summary>
        public static Style CreateStyle02(double labelScale = 0.0)
        {
            return new Style { Id = Style02Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style02IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle03(double labelScale = 0.0)
        {
            return new Style { Id = Style03Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style03IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle04(double labelScale = 0.0)
        {
            return new Style { Id = Style04Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style04IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle05(double labelScale = 0.0)
        {
            return new Style { Id = Style05Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style05IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle06(double labelScale = 0.0)
        {
            return new Style { Id = Style06Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style06IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style07Id is the first element of StyleIdGroupTwo, so code iterating that array in order
        /// meets this style first.
        /// </summary>
        public static Style CreateStyle07(double labelScale = 0.0)
        {
            return new Style { Id = Style07Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style07IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle08(double labelScale = 0.0)
        {
            return new Style { Id = Style08Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style08IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle09(double labelScale = 0.0)
        {
            return new Style { Id = Style09Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style09IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle10(double labelScale = 0.0)
        {
            return new Style { Id = Style10Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style10IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style11Id falls inside the 07 to 14 range but is absent from StyleIdGroupTwo. This
        /// factory is the only place in the class that uses it.
        /// </summary>
        public static Style CreateStyle11(double labelScale = 0.0)
        {
            return new Style { Id = Style11Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style11IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle12(double labelScale = 0.0)
        {
            return new Style { Id = Style12Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style12IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle13(double labelScale = 0.0)
        {
            return new Style { Id = Style13Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style13IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle14(double labelScale = 0.0)
        {
            return new Style { Id = Style14Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style14IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style15Id through Style19Id appear in none of the three arrays. They are reached only
        /// through their own factories.
        /// </summary>
        public static Style CreateStyle15(double labelScale = 0.0)
        {
            return new Style { Id = Style15Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style15IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle16(double labelScale = 0.0)
        {
            return new Style { Id = Style16Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style16IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle17(double labelScale = 0.0)
        {
            return new Style { Id = Style17Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style17IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle18(double labelScale = 0.0)
        {
            return new Style { Id = Style18Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style18IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle19(double labelScale = 0.0)
        {
            return new Style { Id = Style19Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style19IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style20Id heads StyleIdGroupThree.
        /// </summary>
        public static Style CreateStyle20(double labelScale = 0.0)
        {
            return new Style { Id = Style20Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style20IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle21(double labelScale = 0.0)
        {
            return new Style { Id = Style21Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style21IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle22(double labelScale = 0.0)
        {
            return new Style { Id = Style22Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style22IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle23(double labelScale = 0.0)
        {
            return new Style { Id = Style23Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style23IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style24Id is the one Id from 20 to 27 missing from StyleIdGroupThree, so grouped
        /// handling built on that array leaves this style out.
        /// </summary>
        public static Style CreateStyle24(double labelScale = 0.0)
        {
            return new Style { Id = Style24Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style24IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle25(double labelScale = 0.0)
        {
            return new Style { Id = Style25Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style25IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle26(double labelScale = 0.0)
        {
            return new Style { Id = Style26Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style26IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle27(double labelScale = 0.0)
        {
            return new Style { Id = Style27Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style27IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style28Id is the last element of StyleIdGroupOne, even though it has the lowest number
        /// in that group. Index-based code sees it at position six.
        /// </summary>
        public static Style CreateStyle28(double labelScale = 0.0)
        {
            return new Style { Id = Style28Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style28IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle29(double labelScale = 0.0)
        {
            return new Style { Id = Style29Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style29IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style30Id is the one Id from 28 to 35 left out of StyleIdGroupOne.
        /// </summary>
        public static Style CreateStyle30(double labelScale = 0.0)
        {
            return new Style { Id = Style30Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style30IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle31(double labelScale = 0.0)
        {
            return new Style { Id = Style31Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style31IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style32Id is the first element of StyleIdGroupOne, at index zero.
        /// </summary>
        public static Style CreateStyle32(double labelScale = 0.0)
        {
            return new Style { Id = Style32Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style32IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle33(double labelScale = 0.0)
        {
            return new Style { Id = Style33Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style33IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle34(double labelScale = 0.0)
        {
            return new Style { Id = Style34Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style34IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle35(double labelScale = 0.0)
        {
            return new Style { Id = Style35Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style35IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// Style36Id through Style38Id belong to none of the Id arrays.
        /// </summary>
        public static Style CreateStyle36(double labelScale = 0.0)
        {
            return new Style { Id = Style36Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style36IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        public static Style CreateStyle37(double labelScale = 0.0)
        {
            return new Style { Id = Style37Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style37IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }

        /// <summary>
        /// A new style in this catalog needs an Id field and an icon field placed above the arrays,
        /// plus a factory in this same pattern. Its Id goes into an array only if the grouped code
        /// is meant to see it.
        /// </summary>
        public static Style CreateStyle38(double labelScale = 0.0)
        {
            return new Style { Id = Style38Id, Icon = new IconStyle { Icon = new IconStyle.IconLink(new Uri(Style38IconUrl)) }, Label = new LabelStyle { Scale = new double?(labelScale) }, Balloon = new BalloonStyle { Text = BalloonText } };
        }
    }
}
