/*
 * Wraps a Device2 as an ElementResult and reports its values. The getters and Describe read the
 * model's dyxz, dyya, dyyc and dyye, and Describe packs them into a bracketed string. The nested
 * PedStateBase keeps its own Device2 and can replace a target ElementBase6's model during
 * __n76579187e60301008220df7b. Its CreateFor factory picks a concrete state class from the
 * device's dyxz code.
 */
using System.Text;

internal class ElementBase6 : ElementResult
{
    protected Device2 model;

    internal ElementBase6(Device2 device, ElementCursor cursor)
      : base(cursor)
    {
      this.model = device;
    }

    /// <summary>
    /// Reads the elapsed value from the inherited member azdi, not from the device.
    /// </summary>
    public long GetElapsed()
    {
      return this.azdi.goxh();
    }

    public Device2 GetPed()
    {
      return this.model;
    }

    public int GetFirstValue()
    {
      return this.GetPed().dyxz();
    }

    public int GetSecondValue()
    {
      return this.GetPed().dyya();
    }

    public int GetThirdValue()
    {
      return this.GetPed().dyyc();
    }

    public long GetLongValue()
    {
      return this.GetPed().dyye();
    }

    public string Describe()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append('[');
      // The dyxz code is rendered through jsi.ckkc. The three numbers after it all use the same
      // format string, and only the separators before them differ.
      stringBuilder.Append(jsi.ckkc(this.model.dyxz()));
      stringBuilder.Append(StringTable5.Lookup(-844768261));
      stringBuilder.Append(string.Format(StringTable5.Lookup(-844775943), (object) this.model.dyye()));
      stringBuilder.Append(StringTable5.Lookup(-844768371));
      stringBuilder.Append(string.Format(StringTable5.Lookup(-844775943), (object) this.model.dyya()));
      stringBuilder.Append(StringTable5.Lookup(-844768357));
      stringBuilder.Append(string.Format(StringTable5.Lookup(-844775943), (object) this.model.dyyc()));
      stringBuilder.Append(']');
      return stringBuilder.ToString();
    }

    internal abstract class PedStateBase : ElementResult.cwm
    {
      private Device2 device;

      protected PedStateBase(Device2 device, ByteBuffer buffer)
        : base(buffer)
      {
        this.device = device;
      }

      protected PedStateBase(Device2 device, ElementCursor cursor)
        : base(cursor)
      {
        this.device = device;
      }

      public string GetLabel() => StringTable5.Lookup(-844768282) + this.device.dyyg();

      public Device2 GetPed() => this.device;

      /// <summary>
      /// Does nothing unless azea or azdz reports true. Otherwise the target gets a fresh Device2
      /// that keeps this device's dyxz code and takes target.azdl() as its second argument. The
      /// target must be an ElementBase6, or the cast throws.
      /// </summary>
      protected override void __n76579187e60301008220df7b(ElementResult target)
      {
        if (!this.azea() && !this.azdz())
          return;
        Device2 copy = new Device2(this.GetPed().dyxz(), target.azdl());
        ((ElementBase6) target).model = copy;
      }

      public static ElementBase6.PedStateBase CreateFor(Device2 device, ByteBuffer buffer)
      {
        // Tests run in order and the first match wins. ckig and ckjx share the HeaderRecord3
        // accessor. ckiu, ckiv, ckiw and every unmatched code all go to RendererFactory2.Create.
        int num = device.dyxz();
        if (num == jsi.ckif)
          return tgc.tgh.fbgb(device, buffer);
        if (num == jsi.ckig)
          return HeaderRecord3.HeaderAccessor.CreateAccessor(device, buffer);
        if (num == jsi.ckih)
          return RecordView.RecordAccessor.Create(device, buffer);
        if (num == jsi.ckii)
          return OffsetIndex.Builder.Create(device, buffer);
        if (num == jsi.ckij)
          return WidthTable2.WidthTableBinding.Create(device, buffer);
        if (num == jsi.ckik)
          return CmapTable.EntryCache.Create(device, buffer);
        if (num == jsi.ckil)
          return RegisterMap.RegisterAccessor.Create(device, buffer);
        if (num == jsi.ckim)
          return nnl.nnn.djms(device, buffer);
        if (num == jsi.ckin)
          return ufi.ufj.fgpa(device, buffer);
        if (num == jsi.ckip)
          return ejo.ejq.bhzs(device, buffer);
        if (num == jsi.ckiq)
          return xyr.xyt.gbko(device, buffer);
        if (num == jsi.ckir)
          return wfy.wfz.fsbz(device, buffer);
        if (num == jsi.ckiu || num == jsi.ckiv || num == jsi.ckiw)
          return RendererFactory2.Create(device, buffer);
        if (num == jsi.ckje)
          return ElementRef.ElementRefBuilder.Create(device, buffer);
        if (num == jsi.ckjx)
          return HeaderRecord3.HeaderAccessor.CreateAccessor(device, buffer);
        return RendererFactory2.Create(device, buffer);
      }
    }
}
