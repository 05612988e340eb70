/// <summary>
/// Holds the element tables of the container format.
/// </summary>
internal static partial class TagTables
{
    /// <summary>
    /// The header elements.
    /// </summary>
    public static readonly TagDefinition[] BaseTags = new TagDefinition[]
    {
        ckl(0, StringTable.GetTagName(-510349514), 17030L, GroupKind.Header, FormatKind.UnsignedInteger, 1),
        ckl(0, StringTable.GetTagName(-510349564), 17143L, GroupKind.Header, FormatKind.UnsignedInteger, 1),
        ckl(0, StringTable.GetTagName(-510349538), 17138L, GroupKind.Header, FormatKind.UnsignedInteger, 4),
        ckl(0, StringTable.GetTagName(-510349584), 17139L, GroupKind.Header, FormatKind.UnsignedInteger, 8),
        ckl(0, StringTable.GetTagName(-510349624), 17026L, GroupKind.Header, FormatKind.String, StringTable.GetTagName(-510349606)),
        ckl(0, StringTable.GetTagName(-510349653), 17031L, GroupKind.Header, FormatKind.UnsignedInteger, 1),
        ckl(0, StringTable.GetTagName(-510349634), 17029L, GroupKind.Header, FormatKind.UnsignedInteger, 1)
    };

    /// <summary>
    /// The first group.
    /// </summary>
    public static readonly TreeNode GroupOne = ckl(1, StringTable.GetTagName(-510349675), 290298740L, GroupKind.Repeatable, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510349722), 19899L, GroupKind.MandatoryRepeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510349709), 21419L, GroupKind.Mandatory, FormatKind.Binary),
            ckl(3, StringTable.GetTagName(-510349698), 21420L, GroupKind.Mandatory, FormatKind.UnsignedInteger)
        })
    });

    /// <summary>
    /// The second group.
    /// </summary>
    public static readonly TreeNode GroupTwo = ckl(1, StringTable.GetTagName(-510349741), 357149030L, GroupKind.MandatoryRepeatable, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510349736), 29604L, GroupKind.Optional, FormatKind.Binary),
        ckl(2, StringTable.GetTagName(-510349777), 29572L, GroupKind.Optional, FormatKind.Utf8String),
        ckl(2, StringTable.GetTagName(-510349823), 3979555L, GroupKind.Optional, FormatKind.Binary),
        ckl(2, StringTable.GetTagName(-510349805), 3965867L, GroupKind.Optional, FormatKind.Utf8String),
        ckl(2, StringTable.GetTagName(-510349856), 4110627L, GroupKind.Optional, FormatKind.Binary),
        ckl(2, StringTable.GetTagName(-510349838), 4096955L, GroupKind.Optional, FormatKind.Utf8String),
        ckl(2, StringTable.GetTagName(-510349881), 17476L, GroupKind.Repeatable, FormatKind.Binary),
        ckl(2, StringTable.GetTagName(-510349861), 26916L, GroupKind.Repeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510349908), 27132L, GroupKind.Repeatable, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510349933), 27071L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510349969), 27045L, GroupKind.Mandatory, FormatKind.Binary)
        }),
        ckl(2, StringTable.GetTagName(-510350010), 2807729L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1000000),
        ckl(2, StringTable.GetTagName(-510305351), 17545L, GroupKind.Repeatable, FormatKind.Float),
        ckl(2, StringTable.GetTagName(-510349991), 17505L, GroupKind.Repeatable, FormatKind.Date),
        ckl(2, StringTable.GetTagName(-510282983), 31657L, GroupKind.Repeatable, FormatKind.Utf8String),
        ckl(2, StringTable.GetTagName(-510350037), 19840L, GroupKind.Mandatory, FormatKind.Utf8String),
        ckl(2, StringTable.GetTagName(-510350021), 22337L, GroupKind.Mandatory, FormatKind.Utf8String)
    });

    /// <summary>
    /// The third group.
    /// </summary>
    public static readonly TreeNode GroupThree = ckl(1, StringTable.GetTagName(-510350070), 524531317L, GroupKind.MandatoryRepeatable, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510294636), 231L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
        ckl(2, StringTable.GetTagName(-510350060), 22612L, GroupKind.Optional, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510350103), 22743L, GroupKind.Repeatable, FormatKind.UnsignedInteger)
        }),
        ckl(2, StringTable.GetTagName(-510350143), 167L, GroupKind.Optional, FormatKind.UnsignedInteger),
        ckl(2, StringTable.GetTagName(-510350126), 171L, GroupKind.Optional, FormatKind.UnsignedInteger),
        ckl(2, StringTable.GetTagName(-510350173), 163L, GroupKind.Repeatable, FormatKind.Binary),
        ckl(2, StringTable.GetTagName(-510350159), 160L, GroupKind.Repeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510350208), 161L, GroupKind.Mandatory, FormatKind.Binary),
            ckl(3, StringTable.GetTagName(-510350196), 155L, GroupKind.Optional, FormatKind.UnsignedInteger)
        })
    });

    /// <summary>
    /// The fourth group.
    /// </summary>
    public static readonly TreeNode GroupFour = ckl(1, StringTable.GetTagName(-510350240), 374648427L, GroupKind.MandatoryRepeatable, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510350221), 174L, GroupKind.MandatoryRepeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510283087), 215L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510350270), 29637L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510350253), 131L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510350301), 185L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
            ckl(3, StringTable.GetTagName(-510350287), 136L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
            ckl(3, StringTable.GetTagName(-510350329), 21930L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510350314), 156L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
            ckl(3, StringTable.GetTagName(-510356507), 28135L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510356490), 28152L, GroupKind.Optional, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510356537), 2352003L, GroupKind.Optional, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510356519), 2313850L, GroupKind.Optional, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510356545), 2306383L, GroupKind.Mandatory, FormatKind.Float, 1),
            ckl(3, StringTable.GetTagName(-510356587), 21375L, GroupKind.Optional, FormatKind.SignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510356629), 21998L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510265123), 21358L, GroupKind.Optional, FormatKind.Utf8String),
            ckl(3, StringTable.GetTagName(-510287663), 2274716L, GroupKind.Optional, FormatKind.String, StringTable.GetTagName(-510356670)),
            ckl(3, StringTable.GetTagName(-510356664), 2274717L, GroupKind.Mandatory, FormatKind.String),
            ckl(3, StringTable.GetTagName(-510356643), 134L, GroupKind.Mandatory, FormatKind.String),
            ckl(3, StringTable.GetTagName(-510356689), 25506L, GroupKind.Optional, FormatKind.Binary),
            ckl(3, StringTable.GetTagName(-510356676), 2459272L, GroupKind.Mandatory, FormatKind.Utf8String),
            ckl(3, StringTable.GetTagName(-510356724), 224L, GroupKind.Optional, new TagDefinition[]
            {
                ckl(4, StringTable.GetTagName(-510356712), 154L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356749), 157L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 2),
                ckl(4, StringTable.GetTagName(-510356798), 21432L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356783), 21440L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356831), 176L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510356816), 186L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510356858), 21674L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356840), 21691L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356883), 21708L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356927), 21725L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356908), 21680L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510356951), 21690L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510356931), 21682L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356973), 21683L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510357019), 3061028L, GroupKind.Optional, FormatKind.Binary),
                ckl(4, StringTable.GetTagName(-510356997), 21936L, GroupKind.Optional, new TagDefinition[]
                {
                    ckl(5, StringTable.GetTagName(-510357050), 21937L, GroupKind.Optional, FormatKind.UnsignedInteger, 2),
                    ckl(5, StringTable.GetTagName(-510357027), 21938L, GroupKind.Optional, FormatKind.UnsignedInteger, 0)
                })
            }),
            ckl(3, StringTable.GetTagName(-510357072), 225L, GroupKind.Optional, new TagDefinition[]
            {
                ckl(4, StringTable.GetTagName(-510357060), 181L, GroupKind.Mandatory, FormatKind.Float, 8000f),
                ckl(4, StringTable.GetTagName(-510357100), 30901L, GroupKind.Optional, FormatKind.Float),
                ckl(4, StringTable.GetTagName(-510357130), 159L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
                ckl(4, StringTable.GetTagName(-510357177), 25188L, GroupKind.Mandatory, FormatKind.UnsignedInteger)
            })
        })
    });

    /// <summary>
    /// The fifth group.
    /// </summary>
    public static readonly TreeNode GroupFive = ckl(1, StringTable.GetTagName(-510357168), 423732329L, GroupKind.Optional, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510357210), 24999L, GroupKind.MandatoryRepeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510357189), 18046L, GroupKind.Optional, FormatKind.Utf8String),
            ckl(3, StringTable.GetTagName(-510357235), 18030L, GroupKind.Mandatory, FormatKind.Utf8String),
            ckl(3, StringTable.GetTagName(-510357218), 18016L, GroupKind.Mandatory, FormatKind.String),
            ckl(3, StringTable.GetTagName(-510357261), 18012L, GroupKind.Mandatory, FormatKind.Binary),
            ckl(3, StringTable.GetTagName(-510357252), 18094L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510357298), 18037L, GroupKind.Optional, FormatKind.Binary),
            ckl(3, StringTable.GetTagName(-510357341), 18017L, GroupKind.Optional, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510357317), 18018L, GroupKind.Optional, FormatKind.UnsignedInteger)
        })
    });

    /// <summary>
    /// The sixth group.
    /// </summary>
    public static readonly TreeNode GroupSix = ckl(1, StringTable.GetTagName(-510357363), 272869232L, GroupKind.Optional, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510357346), 17849L, GroupKind.MandatoryRepeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510357389), 17852L, GroupKind.Optional, FormatKind.UnsignedInteger),
            ckl(3, StringTable.GetTagName(-510357438), 17853L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510357414), 17883L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510357455), 17885L, GroupKind.Optional, FormatKind.UnsignedInteger, 0),
            ckl(3, StringTable.GetTagName(-510357496), 182L, GroupKind.MandatoryRepeatable, new TagDefinition[]
            {
                ckl(4, StringTable.GetTagName(-510357474), 29636L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510355475), 22100L, GroupKind.Optional, FormatKind.Utf8String),
                ckl(4, StringTable.GetTagName(-510355514), 145L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510355489), 146L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510355534), 152L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510355574), 17816L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
                ckl(4, StringTable.GetTagName(-510355615), 28263L, GroupKind.Optional, FormatKind.Binary),
                ckl(4, StringTable.GetTagName(-510355591), 28348L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510355622), 25539L, GroupKind.Optional, FormatKind.UnsignedInteger),
                ckl(4, StringTable.GetTagName(-510355657), 143L, GroupKind.Optional, new TagDefinition[]
                {
                    ckl(5, StringTable.GetTagName(-510355708), 137L, GroupKind.MandatoryRepeatable, FormatKind.UnsignedInteger)
                }),
                ckl(4, StringTable.GetTagName(-510355741), 128L, GroupKind.Repeatable, new TagDefinition[]
                {
                    ckl(5, StringTable.GetTagName(-510355722), 133L, GroupKind.Mandatory, FormatKind.Utf8String),
                    ckl(5, StringTable.GetTagName(-510355771), 17276L, GroupKind.MandatoryRepeatable, FormatKind.String, StringTable.GetTagName(-510356670)),
                    ckl(5, StringTable.GetTagName(-510355750), 17277L, GroupKind.Optional, FormatKind.String),
                    ckl(5, StringTable.GetTagName(-510355789), 17278L, GroupKind.Repeatable, FormatKind.String)
                }),
                ckl(4, StringTable.GetTagName(-510355839), 26948L, GroupKind.Repeatable, new TagDefinition[]
                {
                    ckl(5, StringTable.GetTagName(-510355817), 26965L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
                    ckl(5, StringTable.GetTagName(-510355858), 17677L, GroupKind.Optional, FormatKind.Binary),
                    ckl(5, StringTable.GetTagName(-510355899), 26897L, GroupKind.Repeatable, new TagDefinition[]
                    {
                        ckl(6, StringTable.GetTagName(-510355876), 26914L, GroupKind.Mandatory, FormatKind.UnsignedInteger),
                        ckl(6, StringTable.GetTagName(-510355914), 26931L, GroupKind.Mandatory, FormatKind.UnsignedInteger)
                    })
                })
            })
        })
    });

    /// <summary>
    /// The seventh group.
    /// </summary>
    public static readonly TreeNode GroupSeven = ckl(1, StringTable.GetTagName(-510276082), 307544935L, GroupKind.Repeatable, new TagDefinition[]
    {
        ckl(2, StringTable.GetTagName(-510355960), 29555L, GroupKind.MandatoryRepeatable, new TagDefinition[]
        {
            ckl(3, StringTable.GetTagName(-510355946), 25536L, GroupKind.Mandatory, new TagDefinition[]
            {
                ckl(4, StringTable.GetTagName(-510356000), 26826L, GroupKind.Optional, FormatKind.UnsignedInteger, 50),
                ckl(4, StringTable.GetTagName(-510355974), 25546L, GroupKind.Optional, FormatKind.String),
                ckl(4, StringTable.GetTagName(-510356023), 25541L, GroupKind.Repeatable, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356001), 25545L, GroupKind.Repeatable, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356045), 25540L, GroupKind.Repeatable, FormatKind.UnsignedInteger, 0),
                ckl(4, StringTable.GetTagName(-510356089), 25542L, GroupKind.Repeatable, FormatKind.UnsignedInteger, 0)
            }),
            ckl(3, StringTable.GetTagName(-510356072), 26568L, GroupKind.MandatoryRepeatable, new TagDefinition[]
            {
                ckl(4, StringTable.GetTagName(-510356120), 17827L, GroupKind.Mandatory, FormatKind.Utf8String),
                ckl(4, StringTable.GetTagName(-510356102), 17530L, GroupKind.Mandatory, FormatKind.String, StringTable.GetTagName(-510356152)),
                ckl(4, StringTable.GetTagName(-510356138), 17531L, GroupKind.Optional, FormatKind.String),
                ckl(4, StringTable.GetTagName(-510356184), 17540L, GroupKind.Mandatory, FormatKind.UnsignedInteger, 1),
                ckl(4, StringTable.GetTagName(-510356161), 17543L, GroupKind.Optional, FormatKind.Utf8String),
                ckl(4, StringTable.GetTagName(-510356209), 17541L, GroupKind.Optional, FormatKind.Binary)
            })
        })
    });

    /// <summary>
    /// The top group.
    /// </summary>
    public static readonly TreeNode TopGroup = ckl(0, StringTable.GetTagName(-510356193), 408125543L, GroupKind.Mandatory, new TagDefinition[]
    {
        GroupTwo, GroupThree, GroupFour, GroupFive, GroupSix, GroupSeven
    });

    /// <summary>
    /// The root group.
    /// </summary>
    public static readonly TreeNode RootGroup = ckl(0, StringTable.GetTagName(-510356247), 0L, GroupKind.Optional, new TagDefinition[]
    {
        ckl(0, StringTable.GetTagName(-510356236), 0L, GroupKind.Optional, BaseTags),
        TopGroup
    });
}
