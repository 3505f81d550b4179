/*
 * Holds three optional callbacks for DescrFromAsmAttrLoader.Load, one each for properties, events
 * and fields. A null callback makes the loader skip that kind of member entirely.
 */
namespace EvteRio.Utils
{
    /// <summary>
    /// Хранит данные (делегаты) для объекта DescrFromAsmAttrLoader
    /// </summary>
    internal class DescrFromAsmAttrData
    {
        public readonly DelegatePropDesc PropDescDelegate;
        public readonly DelegateEventDesc DelegateEventDesc;
        public readonly DelegateFieldDesc DelegateFieldDesc;

        public DescrFromAsmAttrData(DelegatePropDesc delegatePropDesc, DelegateEventDesc delegateEventDesc,
            DelegateFieldDesc delegateFieldDesc)
        {
            PropDescDelegate = delegatePropDesc;
            DelegateEventDesc = delegateEventDesc;
            DelegateFieldDesc = delegateFieldDesc;
        }
    }
}
