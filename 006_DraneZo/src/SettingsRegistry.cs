/// <summary>
/// Every instance ends up with the same fixed set of 165 pairs. Nothing here varies with input
/// except the flag handed to the base class.
/// </summary>
internal sealed class SettingsRegistry : RegistryBase
{
    /// <summary>
    /// The base constructor runs before the first Register call, so any state it builds from
    /// enabled is in place before the first pair arrives. This constructor never reads the flag
    /// itself. Register is called for every pair whether it is true or false, and any effect of a
    /// disabled registry has to come from the base.
    /// </summary>
    public SettingsRegistry(bool enabled) : base(enabled)
    {
        // In each call the first lookup is the first argument and the second lookup is its
        // partner. Swapping them, or moving a lookup to another line, changes which texts are
        // paired. Both texts are looked up again every time an instance is built, so construction
        // cost grows with the number of pairs. An exception from any lookup or from Register
        // leaves this constructor unhandled, and the caller then gets no instance.
        Register(ResourceStrings.GetString(643844900), ResourceStrings.GetString(643994308));
        // Calls run strictly in source order. If Register keeps insertion order, or treats a
        // repeated first argument by rejecting or replacing it, moving or duplicating a line
        // changes the result.
        Register(ResourceStrings.GetString(644479112), ResourceStrings.GetString(643994219));
        Register(ResourceStrings.GetString(644479106), ResourceStrings.GetString(643994261));
        Register(ResourceStrings.GetString(644028179), ResourceStrings.GetString(643996365));
        Register(ResourceStrings.GetString(643845384), ResourceStrings.GetString(643994286));
        Register(ResourceStrings.GetString(644479156), ResourceStrings.GetString(643994233));
        Register(ResourceStrings.GetString(643845419), ResourceStrings.GetString(643994331));
        Register(ResourceStrings.GetString(644028569), ResourceStrings.GetString(643996090));
        Register(ResourceStrings.GetString(644479150), ResourceStrings.GetString(643994300));
        Register(ResourceStrings.GetString(644479136), ResourceStrings.GetString(643995569));
        Register(ResourceStrings.GetString(644028587), ResourceStrings.GetString(643996079));
        Register(ResourceStrings.GetString(644028801), ResourceStrings.GetString(643995554));
        Register(ResourceStrings.GetString(644479194), ResourceStrings.GetString(643994362));
        Register(ResourceStrings.GetString(644479180), ResourceStrings.GetString(643994658));
        Register(ResourceStrings.GetString(643845885), ResourceStrings.GetString(643996022));
        Register(ResourceStrings.GetString(644028641), ResourceStrings.GetString(643996124));
        Register(ResourceStrings.GetString(643844740), ResourceStrings.GetString(643995525));
        Register(ResourceStrings.GetString(643844572), ResourceStrings.GetString(643995603));
        Register(ResourceStrings.GetString(643939642), ResourceStrings.GetString(643996113));
        Register(ResourceStrings.GetString(644479174), ResourceStrings.GetString(643994384));
        Register(ResourceStrings.GetString(644479224), ResourceStrings.GetString(643994370));
        Register(ResourceStrings.GetString(644479218), ResourceStrings.GetString(643994409));
        Register(ResourceStrings.GetString(644479204), ResourceStrings.GetString(643994342));
        Register(ResourceStrings.GetString(644028747), ResourceStrings.GetString(643996102));
        Register(ResourceStrings.GetString(643842775), ResourceStrings.GetString(643994502));
        Register(ResourceStrings.GetString(644028815), ResourceStrings.GetString(643996155));
        Register(ResourceStrings.GetString(643845910), ResourceStrings.GetString(643996041));
        Register(ResourceStrings.GetString(644028889), ResourceStrings.GetString(643996136));
        Register(ResourceStrings.GetString(644027933), ResourceStrings.GetString(643995165));
        Register(ResourceStrings.GetString(644028155), ResourceStrings.GetString(643996262));
        Register(ResourceStrings.GetString(643845533), ResourceStrings.GetString(643994432));
        Register(ResourceStrings.GetString(644479262), ResourceStrings.GetString(643994482));
        Register(ResourceStrings.GetString(644479248), ResourceStrings.GetString(643994521));
        Register(ResourceStrings.GetString(644479242), ResourceStrings.GetString(643994454));
        Register(ResourceStrings.GetString(644027907), ResourceStrings.GetString(643995154));
        Register(ResourceStrings.GetString(643845929), ResourceStrings.GetString(643995143));
        Register(ResourceStrings.GetString(644027957), ResourceStrings.GetString(643995188));
        Register(ResourceStrings.GetString(644028563), ResourceStrings.GetString(643995519));
        Register(ResourceStrings.GetString(644027951), ResourceStrings.GetString(643995177));
        Register(ResourceStrings.GetString(643844495), ResourceStrings.GetString(643995640));
        Register(ResourceStrings.GetString(644027995), ResourceStrings.GetString(643995230));
        Register(ResourceStrings.GetString(643845975), ResourceStrings.GetString(643995219));
        Register(ResourceStrings.GetString(643845567), ResourceStrings.GetString(643994549));
        Register(ResourceStrings.GetString(644028699), ResourceStrings.GetString(643993601));
        Register(ResourceStrings.GetString(644479292), ResourceStrings.GetString(643994577));
        Register(ResourceStrings.GetString(643845616), ResourceStrings.GetString(643994563));
        Register(ResourceStrings.GetString(643845543), ResourceStrings.GetString(643993620));
        Register(ResourceStrings.GetString(644479286), ResourceStrings.GetString(643994624));
        Register(ResourceStrings.GetString(644479272), ResourceStrings.GetString(643994535));
        Register(ResourceStrings.GetString(644028097), ResourceStrings.GetString(643993655));
        Register(ResourceStrings.GetString(644028019), ResourceStrings.GetString(643995200));
        Register(ResourceStrings.GetString(643845583), ResourceStrings.GetString(643994602));
        Register(ResourceStrings.GetString(644028093), ResourceStrings.GetString(643995253));
        Register(ResourceStrings.GetString(644028117), ResourceStrings.GetString(643995242));
        Register(ResourceStrings.GetString(644028883), ResourceStrings.GetString(643994674));
        Register(ResourceStrings.GetString(643846000), ResourceStrings.GetString(643995295));
        Register(ResourceStrings.GetString(644028209), ResourceStrings.GetString(643995497));
        Register(ResourceStrings.GetString(644028223), ResourceStrings.GetString(643995276));
        Register(ResourceStrings.GetString(644028141), ResourceStrings.GetString(643993731));
        Register(ResourceStrings.GetString(644028593), ResourceStrings.GetString(643995445));
        Register(ResourceStrings.GetString(644028277), ResourceStrings.GetString(643995265));
        Register(ResourceStrings.GetString(643844650), ResourceStrings.GetString(643993683));
        Register(ResourceStrings.GetString(644479266), ResourceStrings.GetString(643993725));
        Register(ResourceStrings.GetString(644479316), ResourceStrings.GetString(643993700));
        Register(ResourceStrings.GetString(644479310), ResourceStrings.GetString(643993633));
        Register(ResourceStrings.GetString(644028315), ResourceStrings.GetString(643995318));
        Register(ResourceStrings.GetString(643846024), ResourceStrings.GetString(643995307));
        Register(ResourceStrings.GetString(644028295), ResourceStrings.GetString(643995352));
        Register(ResourceStrings.GetString(643846065), ResourceStrings.GetString(643995341));
        Register(ResourceStrings.GetString(644028073), ResourceStrings.GetString(643993745));
        Register(ResourceStrings.GetString(644479296), ResourceStrings.GetString(643993772));
        Register(ResourceStrings.GetString(644028345), ResourceStrings.GetString(643995330));
        Register(ResourceStrings.GetString(643842214), ResourceStrings.GetString(643995547));
        Register(ResourceStrings.GetString(644028325), ResourceStrings.GetString(643995383));
        Register(ResourceStrings.GetString(644028607), ResourceStrings.GetString(643996320));
        Register(ResourceStrings.GetString(644479354), ResourceStrings.GetString(643995726));
        Register(ResourceStrings.GetString(644028753), ResourceStrings.GetString(643995774));
        Register(ResourceStrings.GetString(644028165), ResourceStrings.GetString(643994120));
        Register(ResourceStrings.GetString(644028025), ResourceStrings.GetString(643995468));
        Register(ResourceStrings.GetString(644479340), ResourceStrings.GetString(643995758));
        Register(ResourceStrings.GetString(643846550), ResourceStrings.GetString(643999026));
        Register(ResourceStrings.GetString(644028631), ResourceStrings.GetString(643995364));
        Register(ResourceStrings.GetString(644028729), ResourceStrings.GetString(643998855));
        Register(ResourceStrings.GetString(643845351), ResourceStrings.GetString(643994189));
        Register(ResourceStrings.GetString(644027937), ResourceStrings.GetString(643996647));
        Register(ResourceStrings.GetString(643844839), ResourceStrings.GetString(643994171));
        Register(ResourceStrings.GetString(643846238), ResourceStrings.GetString(643996302));
        Register(ResourceStrings.GetString(644028087), ResourceStrings.GetString(643996347));
        Register(ResourceStrings.GetString(644028049), ResourceStrings.GetString(643995801));
        Register(ResourceStrings.GetString(644028339), ResourceStrings.GetString(643995121));
        Register(ResourceStrings.GetString(643846509), ResourceStrings.GetString(643996616));
        Register(ResourceStrings.GetString(644028821), ResourceStrings.GetString(643994931));
        Register(ResourceStrings.GetString(643844373), ResourceStrings.GetString(643995785));
        Register(ResourceStrings.GetString(644479334), ResourceStrings.GetString(643995430));
        Register(ResourceStrings.GetString(644028771), ResourceStrings.GetString(643996276));
        Register(ResourceStrings.GetString(644028481), ResourceStrings.GetString(643867916));
        Register(ResourceStrings.GetString(644028519), ResourceStrings.GetString(643995961));
        Register(ResourceStrings.GetString(643845854), ResourceStrings.GetString(643995955));
        Register(ResourceStrings.GetString(644028539), ResourceStrings.GetString(643867945));
        Register(ResourceStrings.GetString(643845095), ResourceStrings.GetString(643995626));
        Register(ResourceStrings.GetString(644028447), ResourceStrings.GetString(643994768));
        Register(ResourceStrings.GetString(643844857), ResourceStrings.GetString(643995048));
        Register(ResourceStrings.GetString(644028859), ResourceStrings.GetString(643996551));
        Register(ResourceStrings.GetString(643844298), ResourceStrings.GetString(643994858));
        Register(ResourceStrings.GetString(644028525), ResourceStrings.GetString(643867974));
        Register(ResourceStrings.GetString(643844695), ResourceStrings.GetString(643995069));
        Register(ResourceStrings.GetString(643846406), ResourceStrings.GetString(643996564));
        Register(ResourceStrings.GetString(644479384), ResourceStrings.GetString(643994879));
        Register(ResourceStrings.GetString(644028233), ResourceStrings.GetString(643998471));
        Register(ResourceStrings.GetString(644027913), ResourceStrings.GetString(643840397));
        Register(ResourceStrings.GetString(644028301), ResourceStrings.GetString(643994651));
        Register(ResourceStrings.GetString(644479378), ResourceStrings.GetString(643996060));
        Register(ResourceStrings.GetString(644028471), ResourceStrings.GetString(643995833));
        Register(ResourceStrings.GetString(644028549), ResourceStrings.GetString(643995817));
        Register(ResourceStrings.GetString(644479364), ResourceStrings.GetString(643995865));
        Register(ResourceStrings.GetString(644028913), ResourceStrings.GetString(643994141));
        Register(ResourceStrings.GetString(644027975), ResourceStrings.GetString(643996660));
        Register(ResourceStrings.GetString(644029365), ResourceStrings.GetString(643994975));
        Register(ResourceStrings.GetString(644479422), ResourceStrings.GetString(643995849));
        Register(ResourceStrings.GetString(644028067), ResourceStrings.GetString(643996468));
        Register(ResourceStrings.GetString(643846330), ResourceStrings.GetString(643994741));
        Register(ResourceStrings.GetString(643846105), ResourceStrings.GetString(643995408));
        Register(ResourceStrings.GetString(644029433), ResourceStrings.GetString(643997232));
        Register(ResourceStrings.GetString(644028869), ResourceStrings.GetString(643994997));
        Register(ResourceStrings.GetString(644028005), ResourceStrings.GetString(643996492));
        Register(ResourceStrings.GetString(644029383), ResourceStrings.GetString(643997259));
        Register(ResourceStrings.GetString(643844202), ResourceStrings.GetString(643998202));
        Register(ResourceStrings.GetString(643845739), ResourceStrings.GetString(643994797));
        Register(ResourceStrings.GetString(644028845), ResourceStrings.GetString(643995897));
        Register(ResourceStrings.GetString(644028617), ResourceStrings.GetString(643995941));
        Register(ResourceStrings.GetString(643846249), ResourceStrings.GetString(643996414));
        Register(ResourceStrings.GetString(644028611), ResourceStrings.GetString(643995981));
        Register(ResourceStrings.GetString(643847131), ResourceStrings.GetString(643996390));
        Register(ResourceStrings.GetString(643846306), ResourceStrings.GetString(643998907));
        Register(ResourceStrings.GetString(644028723), ResourceStrings.GetString(643994144));
        Register(ResourceStrings.GetString(644028043), ResourceStrings.GetString(643995701));
        Register(ResourceStrings.GetString(643844963), ResourceStrings.GetString(643994701));
        Register(ResourceStrings.GetString(644028111), ResourceStrings.GetString(643995682));
        Register(ResourceStrings.GetString(644479408), ResourceStrings.GetString(643995881));
        Register(ResourceStrings.GetString(643843506), ResourceStrings.GetString(643995392));
        Register(ResourceStrings.GetString(644028203), ResourceStrings.GetString(643999014));
        Register(ResourceStrings.GetString(644028427), ResourceStrings.GetString(643994754));
        Register(ResourceStrings.GetString(643844735), ResourceStrings.GetString(643995077));
        Register(ResourceStrings.GetString(644028253), ResourceStrings.GetString(643996636));
        Register(ResourceStrings.GetString(643844339), ResourceStrings.GetString(643994887));
        Register(ResourceStrings.GetString(644028839), ResourceStrings.GetString(643995099));
        Register(ResourceStrings.GetString(644028247), ResourceStrings.GetString(643996594));
        Register(ResourceStrings.GetString(644479402), ResourceStrings.GetString(643994901));
        Register(ResourceStrings.GetString(643846163), ResourceStrings.GetString(643876548));
        Register(ResourceStrings.GetString(643844389), ResourceStrings.GetString(643995929));
        Register(ResourceStrings.GetString(644029413), ResourceStrings.GetString(643994725));
        Register(ResourceStrings.GetString(644028227), ResourceStrings.GetString(643995025));
        Register(ResourceStrings.GetString(644028271), ResourceStrings.GetString(643996520));
        Register(ResourceStrings.GetString(644029427), ResourceStrings.GetString(643997314));
        Register(ResourceStrings.GetString(644028777), ResourceStrings.GetString(643995667));
        Register(ResourceStrings.GetString(643844276), ResourceStrings.GetString(643997414));
        Register(ResourceStrings.GetString(644479452), ResourceStrings.GetString(643995913));
        Register(ResourceStrings.GetString(643846290), ResourceStrings.GetString(643996431));
        Register(ResourceStrings.GetString(644028135), ResourceStrings.GetString(643994983));
        Register(ResourceStrings.GetString(644028257), ResourceStrings.GetString(643996542));
        Register(ResourceStrings.GetString(644479446), ResourceStrings.GetString(643997358));
        Register(ResourceStrings.GetString(644028477), ResourceStrings.GetString(643994844));
        Register(ResourceStrings.GetString(644028797), ResourceStrings.GetString(643994954));
        Register(ResourceStrings.GetString(643846431), ResourceStrings.GetString(643996449));
        // New pairs added after this line are registered after all existing ones. Under the
        // ordering rule above, that leaves the earlier pairs' positions and outcomes as they are.
        Register(ResourceStrings.GetString(644479432), ResourceStrings.GetString(643994828));
    }
}
