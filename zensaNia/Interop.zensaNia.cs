/*
 * Declares interop types for a COM engine: coordinator interfaces, an event interface with a
 * connection-point provider and sink helper, and enums for its settings and status codes. The
 * provider keeps the engine object as an IConnectionPointContainer. Init then asks that container
 * for the event connection point and creates an empty list for sink helpers, so the constructor
 * must run first. Dispose runs Finalize through reflection and then suppresses the later GC call.
 * Most enums count up from 0, several reserve -1 or 0 for an unknown value, and caption alignment
 * is built from bits.
 */
namespace zensaNia {

    /// <summary>
    /// The engine's default COM interface. Its IID is not in the tree, so it declares no members.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface IMVCoordinator {
    }

    /// <summary>
    /// The coclass interface of MVCoordinatorClass.
    /// </summary>
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(MVCoordinatorClass))]
    public interface MVCoordinator : IMVCoordinator, _IMVCoordinatorEvents_Event {
    }

    /// <summary>
    /// The engine's event interface. Its IID is the one _IMVCoordinatorEvents_EventProvider.Init
    /// passes to FindConnectionPoint.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("EC0E0260-4799-4FD7-9E72-3A192F5B50B4")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IMVCoordinatorEvents {
    }

    /// <summary>
    /// The managed event interface of _IMVCoordinatorEvents, served by
    /// _IMVCoordinatorEvents_EventProvider.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IMVCoordinatorEvents), typeof(_IMVCoordinatorEvents_EventProvider))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public interface _IMVCoordinatorEvents_Event {
    }

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM reaches the helper
    /// only through _IMVCoordinatorEvents.
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IMVCoordinatorEvents_SinkHelper : _IMVCoordinatorEvents {
        /// <summary>
        /// Its int width matches the cookie that IConnectionPoint.Advise returns. The constructor
        /// sets it to 0, so a new helper records no connection.
        /// </summary>
        public int m_dwCookie;
        internal _IMVCoordinatorEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IMVCoordinatorEvents_EventProvider : _IMVCoordinatorEvents_Event, System.IDisposable {
        /// <summary>
        /// Set only by the constructor. The cast there throws InvalidCastException if the object
        /// passed in does not implement IConnectionPointContainer.
        /// </summary>
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Created by Init rather than by the constructor, so it stays null until Init has run.
        /// </summary>
        private global::System.Collections.ArrayList m_aEventSinkHelpers;
        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Needs m_ConnectionPointContainer to be set, or the FindConnectionPoint call throws
        /// NullReferenceException. If the engine has no connection point for this IID, the failed
        /// HRESULT surfaces as a COMException and neither field gets assigned.
        /// </summary>
        private void Init() {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            global::System.Guid g = new global::System.Guid(new byte[] { 96, 2, 14, 236, 153, 71, 215, 79, 158, 114, 58, 25, 47, 91, 80, 180 });
            m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            m_ConnectionPoint = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }

        public _IMVCoordinatorEvents_EventProvider(object pCPC) {
            m_ConnectionPointContainer = ((global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pCPC));
        }

        public void Dispose() {
            // Object.Finalize is protected, which is why the lookup uses NonPublic | Instance.
            // Invoke dispatches virtually, so an override on this object runs; without one,
            // Object.Finalize runs and does nothing.
            typeof(object).GetMethod("Finalize", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance).Invoke(this, null);
            // Keeps the GC from calling the finalizer a second time after Dispose has already run
            // it.
            System.GC.SuppressFinalize(this);
        }
    }

    public enum ASPECT_RATIO_TYPE {
        /// <summary>
        /// -1 marks an unknown ratio, which leaves 0 to 3 for the four real ratios.
        /// </summary>
        ASPECT_RATIO_UNKNOWN = -1,
        ASPECT_RATIO_4_3 = 0,
        ASPECT_RATIO_16_9 = 1,
        ASPECT_RATIO_3_4 = 2,
        ASPECT_RATIO_9_16 = 3,
    }

    public enum BATCH_VIDEO_FORMAT {
        /// <summary>
        /// As with aspect ratio, unknown is -1, so NTSC, at 0, is the default value of this enum.
        /// </summary>
        BATCHVID_FMT_UNKNOWN = -1,
        BATCHVID_FMT_NTSC = 0,
        BATCHVID_FMT_PAL = 1,
    }

    public enum CALLIN_PREF_TYPE {
        /// <summary>
        /// PREF_ALWAYS_CALLIN is 0 and so is the default value of an uninitialised field of this
        /// type.
        /// </summary>
        PREF_ALWAYS_CALLIN = 0,
        PREF_REMIND_LATER = 1,
        PREF_DISABLE_CALLIN = 2,
    }

    public enum CALLIN_REQUEST_TYPE {
        GENERIC_CHECK = 0,
        LIMITED_SAVING = 1,
        CHECK_PIRACY = 2,
        AC3HD_DOWNLOAD = 3,
    }

    public enum CALLIN_RESPONSE_TYPE {
        /// <summary>
        /// RESP_NOTREADY is 0, so a response that was never assigned reads as not ready.
        /// </summary>
        RESP_NOTREADY = 0,
        RESP_NONE = 1,
        RESP_REDIRECT = 2,
        RESP_UPDATE_DOWNLOAD = 3,
        RESP_NOTAVAIL = 4,
    }

    public enum CAPTION_ALIGNMENT_TYPE {
        /// <summary>
        /// Each value adds one vertical bit (32 top, 16 middle, 8 bottom) to one horizontal bit (4
        /// left, 2 centre, 1 right). For example, ALIGN_BTMCENTRE is 8 + 2 = 10; ALIGN_UNDEFINED,
        /// at 0, has neither bit.
        /// </summary>
        ALIGN_TOPLEFT = 36,
        ALIGN_TOPCENTRE = 34,
        ALIGN_TOPRIGHT = 33,
        ALIGN_MIDLEFT = 20,
        ALIGN_MIDCENTRE = 18,
        ALIGN_MIDRIGHT = 17,
        ALIGN_BTMLEFT = 12,
        ALIGN_BTMCENTRE = 10,
        ALIGN_BTMRIGHT = 9,
        ALIGN_UNDEFINED = 0,
    }

    public enum DURATION_TYPE {
        DURATION_USE_MUSIC = 0,
        DURATION_OPTIMIZE_4_VIDEO = 1,
        DURATION_USER_DEFINED = 2,
    }

    public enum ERROR_PRODUCT_KEYS {
        /// <summary>
        /// 0 is the only success code. Codes 8 to 14 share the COGEN prefix.
        /// </summary>
        ERRKEYS_NO_ERROR = 0,
        ERRKEYS_EMPTY_KEY = 1,
        ERRKEYS_INVALID_PERIOD = 2,
        ERRKEYS_FIRSTTRIAL_AFTER_SECONDTRIAL = 3,
        ERRKEYS_SECONDTRIAL_BEFORE_FIRSTTRIAL = 4,
        ERRKEYS_FIRSTTRIAL_AGAIN = 5,
        ERRKEYS_SECONDTRIAL_AGAIN = 6,
        ERRKEYS_INVALID_KEY = 7,
        ERRKEYS_COGEN_EXCEEDED_MAX_REG = 8,
        ERRKEYS_COGEN_INVALID_KEY = 9,
        ERRKEYS_COGEN_USER = 10,
        ERRKEYS_COGEN_DIFF_CPUID = 11,
        ERRKEYS_COGEN_SKU_MISMATCH = 12,
        ERRKEYS_COGEN_SYS_BUSY = 13,
        ERRKEYS_COGEN_UNKNOWN = 14,
    }

    public enum EXIT_STATUS {
        EXIT_OKIE = 0,
        EXIT_CRASHED = 1,
        EXIT_TO_RESTORE = 2,
    }

    public enum FEATURE_LIMIT {
        /// <summary>
        /// Twenty members numbered 0 to 19 without gaps.
        /// </summary>
        LIMIT_MEDIAINPUT = 0,
        LIMIT_MAGICMOMENTS = 1,
        LIMIT_MAGICSPOT = 2,
        LIMIT_TWEAKMUVEE = 3,
        LIMIT_VOICEOVER = 4,
        LIMIT_CAPTION = 5,
        LIMIT_MOBILEADDON = 6,
        LIMIT_IPODADDON = 7,
        LIMIT_HDSAVEADDON = 8,
        LIMIT_DVDBURNINGADDON = 9,
        LIMIT_SAVETOCOMPUTERADDON = 10,
        LIMIT_ADVSAVEFORMATADDON = 11,
        LIMIT_PSPADDON = 12,
        LIMIT_BRIDANEXADDON = 13,
        LIMIT_MPEG2SAVE = 14,
        LIMIT_FULLSCREENPREVIEW = 15,
        LIMIT_TITLE = 16,
        LIMIT_CREDIT = 17,
        LIMIT_WATERMARK = 18,
        LIMIT_STYLESETTINGS = 19,
    }

    public enum HX_COORD_TYPE {
        HX_COORD_HILITE = 0,
        HX_COORD_EXCLUDE = 1,
        HX_COORD_NEUTRAL = 2,
    }

    public enum IMAGE_CODEC_TYPE {
        /// <summary>
        /// Unlike ASPECT_RATIO_TYPE and BATCH_VIDEO_FORMAT, unknown here is 0, so
        /// default(IMAGE_CODEC_TYPE) is unknown.
        /// </summary>
        IMG_CODEC_UNKNOWN = 0,
        IMG_CODEC_PNG = 1,
        IMG_CODEC_JPEG = 2,
        IMG_CODEC_BMP = 3,
        IMG_CODEC_GIF = 4,
        IMG_CODEC_TIFF = 5,
    }
}
