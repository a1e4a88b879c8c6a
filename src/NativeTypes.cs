// The native types that the code reads by byte offset.
using System.Runtime.InteropServices;
internal unsafe partial struct _ITEMIDLIST { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe partial struct _REPARSE_DATA_BUFFER { }
namespace TextTransitions
{
    [StructLayout(LayoutKind.Sequential, Size = 324)]
    internal unsafe partial struct TextTransitionsView { }
}
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal unsafe partial struct AbsolutePath { }
[StructLayout(LayoutKind.Sequential, Size = 60)]
internal unsafe partial struct AbsoluteServerPath { }
namespace PathMatching
{
    internal unsafe partial struct MatchScoreCompare { }
}
namespace FilterParsing
{
    namespace FilterGrammar
    {
        internal unsafe partial struct FilterNode { }
    }
    internal unsafe partial struct ParsedExpression { }
}
namespace NameEvaluation
{
    [StructLayout(LayoutKind.Sequential, Size = 316)]
    internal unsafe partial struct EvalName { }
    namespace Grammar
    {
        internal unsafe partial struct GrammarNode { }
    }
}
internal unsafe partial struct IsolatedStreamHandle { }
internal unsafe partial struct StreamHandleSlot { }
namespace GdiHelpers
{
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct AutoFont { }
}
internal unsafe partial struct FileStreamHandle { }
internal unsafe partial struct anf { }
internal unsafe partial struct ang { }
internal unsafe partial struct anq { }
internal unsafe partial struct FileListViewHandle { }
internal unsafe partial struct aoe { }
namespace IconExtractionFakes
{
    internal unsafe partial struct CountingDirImpl { }
    internal unsafe partial struct DoNothing { }
    internal unsafe partial struct FileShilImpl { }
    internal unsafe partial struct GenericDirImpl { }
    internal unsafe partial struct LuckyCountingDirImpl { }
    internal unsafe partial struct OverlayImpl { }
    internal unsafe partial struct ShareLinkOverlayImpl { }
}
namespace ShellNotifications
{
    internal unsafe partial struct ChangeNotificationLock { }
}
namespace ATL
{
    internal unsafe partial struct CComBSTR { }
    internal unsafe partial struct EnumIDListNoAddRef { }
    internal unsafe partial struct EnumIDListPtr { }
    internal unsafe partial struct EnumIDListPtrBase { }
    internal unsafe partial struct SafeArrayAccessor { }
    internal unsafe partial struct SafeArrayElement { }
    internal unsafe partial struct SafeArrayHolder { }
    internal unsafe partial struct SafeArrayWrapper { }
    internal unsafe partial struct ShellFolderPtr { }
    internal unsafe partial struct ShellFolderPtrBase { }
}
internal unsafe partial struct AutoCoInitialize { }
internal unsafe partial struct AutoFileHandle { }
internal unsafe partial struct AutoHandle { }
internal unsafe partial struct AutoResetEvent { }
[StructLayout(LayoutKind.Sequential, Size = 264)]
internal unsafe partial struct AutoScrollHelper
{
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal unsafe partial struct Scroller { }
}
internal unsafe partial struct AutoWaitCursor { }
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal unsafe partial struct BaseColumnInfo { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe partial struct BaseTabPainter
{
    internal unsafe partial struct State { }
}
[StructLayout(LayoutKind.Sequential, Size = 92)]
internal unsafe partial struct BlockEntry { }
namespace boost
{
    namespace _bi
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct GcRootBinderE { }
        internal unsafe partial struct GcRootBindBufferE { }
        internal unsafe partial struct GcRootBindWrapperE { }
        internal unsafe partial struct BoundGcRootE { }
        internal unsafe partial struct BoundAbsolutePath { }
        [StructLayout(LayoutKind.Sequential, Size = 568)]
        internal unsafe partial struct AbsolutePathBinder { }
        internal unsafe partial struct BoundAbsolutePathAlt { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct GcRootBinderF { }
        internal unsafe partial struct GcRootHandle { }
        internal unsafe partial struct anj { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct NestedGcRootA { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct NestedGcRootB { }
        internal unsafe partial struct NestedGcRootValueA { }
        internal unsafe partial struct NestedGcRootValueB { }
        internal unsafe partial struct CopyableGcRoot { }
        internal unsafe partial struct anz { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct FunctionBufferGcRootBinder { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct GcRootBinderA { }
        internal unsafe partial struct GcRootBindListA { }
        internal unsafe partial struct BoundGcRootA { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct AssignableGcRootBinderA { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct AssignableGcRootBinderB { }
        internal unsafe partial struct AssignableGcRootBindListA { }
        internal unsafe partial struct AssignableGcRootBindListB { }
        internal unsafe partial struct AssignableBoundGcRootA { }
        internal unsafe partial struct AssignableBoundGcRootB { }
        internal unsafe partial struct aoq { }
        internal unsafe partial struct aor { }
        internal unsafe partial struct BoundSharedView { }
        internal unsafe partial struct BoundPresentationParameters { }
        internal unsafe partial struct aou { }
        internal unsafe partial struct BoundSharedViewAlt { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct GcRootBinderC { }
        internal unsafe partial struct GcRootBindListC { }
        internal unsafe partial struct BoundGcRootC { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct GcRootBinderB { }
        internal unsafe partial struct GcRootBindListB { }
        internal unsafe partial struct BoundGcRootB { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct PicturesInfoBinderA { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct PicturesInfoBinderB { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct PicturesInfoBinderC { }
        internal unsafe partial struct BoundPicturesInfo { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct GcRootBinderD { }
        internal unsafe partial struct GcRootBindListD { }
        internal unsafe partial struct BoundGcRootD { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct PresentationBinder { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct PresentationBindList { }
        internal unsafe partial struct ThreadFunctionBinder { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct BindHolder { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct BindStorage { }
        internal unsafe partial struct BindTarget { }
        internal unsafe partial struct BoundAdapter { }
        internal unsafe partial struct BoundArguments { }
        internal unsafe partial struct BoundBase { }
        [StructLayout(LayoutKind.Sequential, Size = 28)]
        internal unsafe partial struct BoundFunction { }
        [StructLayout(LayoutKind.Sequential, Size = 316)]
        internal unsafe partial struct BoundFunctionAlt { }
        internal unsafe partial struct BoundHolder { }
        internal unsafe partial struct BoundPart { }
        internal unsafe partial struct BoundRef { }
        internal unsafe partial struct BoundSlot { }
        [StructLayout(LayoutKind.Sequential, Size = 316)]
        internal unsafe partial struct BoundState { }
        internal unsafe partial struct BoundWorker { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct TextBindHolder { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct TextBinder { }
        internal unsafe partial struct TextBindState { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct TextBindTarget { }
        internal unsafe partial struct BoundTextState { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct TextBindArgument { }
        internal unsafe partial struct BoundDimensionalSize { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct TextBindValue { }
        internal unsafe partial struct BoundSearchFilter { }
        internal unsafe partial struct CallbackListValue { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct NestedBindingFirst { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct NestedBindingOuter { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct NestedBindingSecond { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct NestedBindingText { }
        internal unsafe partial struct NestedTextBuffer { }
    }
    namespace @foreach { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct MutexGuard { }
    internal unsafe partial struct SharedShellFolder { }
    internal unsafe partial struct OptionalPresentationParametersList { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalGeneralSettings { }
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    internal unsafe partial struct OptionalPriorityGroups { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalPicturesToIconInfo { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalViewsPicturesManager { }
    namespace algorithm
    {
        namespace detail
        {
            [StructLayout(LayoutKind.Sequential, Size = 20)]
            internal unsafe partial struct FunctionBuffer { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct is_classifiedF { }
            [StructLayout(LayoutKind.Sequential, Size = 20)]
            internal unsafe partial struct SmallString { }
        }
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        internal unsafe partial struct SplitIterator { }
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        internal unsafe partial struct StringState { }
    }
    internal unsafe partial struct aph { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe partial struct OptionalFileTime { }
    [StructLayout(LayoutKind.Sequential, Size = 3372)]
    internal unsafe partial struct OptionalDelayedIconJob { }
    internal unsafe partial struct WaitHandleRoot { }
    internal unsafe partial struct ParserBufferOwner { }
    [StructLayout(LayoutKind.Sequential, Size = 172)]
    internal unsafe partial struct BoostElement { }
    [StructLayout(LayoutKind.Sequential, Size = 568)]
    internal unsafe partial struct BoostNativeObject { }
    [StructLayout(LayoutKind.Sequential, Size = 108)]
    internal unsafe partial struct BoostPathBuilder { }
    internal unsafe partial struct BoundStorage { }
    internal unsafe partial struct bqm { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalParsedExpression { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct OptionalDimensionalSize { }
    internal unsafe partial struct DimensionalSizeValue { }
    internal unsafe partial struct BufferOwner { }
    internal unsafe partial struct BufferStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 2064)]
    internal unsafe partial struct OptionalFindFileData { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PhiSearchClientHolder { }
    internal unsafe partial struct CollectionState { }
    namespace date_time
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct YearMonthDay { }
    }
    namespace detail
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct PresentationParametersHolder { }
        internal unsafe partial struct aps { }
        internal unsafe partial struct apt { }
        [StructLayout(LayoutKind.Sequential, Size = 36)]
        internal unsafe partial struct ThreadFunctionData { }
        [StructLayout(LayoutKind.Sequential, Size = 36)]
        internal unsafe partial struct BoundThreadData { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct SpiritNodeHolder { }
        internal unsafe partial struct bqi { }
        internal unsafe partial struct bth { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct ControllerHolder { }
        internal unsafe partial struct DetailAdvancer { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct EventHolder { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct ExecutionInfoHolder { }
        [StructLayout(LayoutKind.Sequential, Size = 44)]
        internal unsafe partial struct FirstThreadData { }
        namespace function
        {
            internal unsafe partial struct function_buffer { }
        }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct HandleHolder { }
        internal unsafe partial struct ii { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct PayloadData { }
        [StructLayout(LayoutKind.Sequential, Size = 44)]
        internal unsafe partial struct SecondThreadData { }
        internal unsafe partial struct shared_count { }
        internal unsafe partial struct SharedCount { }
        internal unsafe partial struct sp_any_pointer { }
        internal unsafe partial struct sp_counted_base { }
        internal unsafe partial struct thread_data_base { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct ThreadData { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct ThreadHolder { }
        namespace variant
        {
            internal unsafe partial struct AbsolutePathComparer { }
            internal unsafe partial struct AbsolutePathGetter { }
            internal unsafe partial struct AbsolutePathStorage { }
            internal unsafe partial struct apply_visitor_unrolled { }
            internal unsafe partial struct assign_storage { }
            internal unsafe partial struct bnp { }
            internal unsafe partial struct PathBackupAssigner { }
            internal unsafe partial struct ItemIdBackupAssigner { }
            internal unsafe partial struct PathOrItemIdSwapper { }
            internal unsafe partial struct PathOrItemIdGetter { }
            internal unsafe partial struct ConstVisitor { }
            internal unsafe partial struct copy_into { }
            internal unsafe partial struct destroyer { }
            internal unsafe partial struct equal_comp { }
            internal unsafe partial struct ItemIdListAltVisitor { }
            internal unsafe partial struct ItemIdListVisitor { }
            internal unsafe partial struct MutableVisitor { }
            internal unsafe partial struct PathVisitor { }
            internal unsafe partial struct RelativePathGetter { }
            internal unsafe partial struct ServerNameComparer { }
            internal unsafe partial struct ServerNameGetter { }
            internal unsafe partial struct ServerNameStorage { }
            internal unsafe partial struct ServerVisitor { }
            internal unsafe partial struct UnusedTagC { }
            internal unsafe partial struct VariantResultTag { }
            internal unsafe partial struct VariantStepTag { }
            internal unsafe partial struct VariantVisitor { }
            internal unsafe partial struct VisitorTag { }
            internal unsafe partial struct VisitationEndTag { }
            internal unsafe partial struct ItemIdListStorage { }
        }
        namespace win32
        {
            internal unsafe partial struct handle_manager { }
        }
        internal unsafe partial struct WorkerThreadData { }
        [StructLayout(LayoutKind.Sequential, Size = 36)]
        internal unsafe partial struct WorkerThreadDataHolder { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 172)]
    internal unsafe partial struct SharedPresentationParameters { }
    internal unsafe partial struct DoubleConverter { }
    [StructLayout(LayoutKind.Sequential, Size = 172)]
    internal unsafe partial struct ElementHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 356)]
    internal unsafe partial struct ElementPtr { }
    internal unsafe partial struct EmptyHandle { }
    [StructLayout(LayoutKind.Sequential, Size = 1156)]
    internal unsafe partial struct FileFlagBox { }
    internal unsafe partial struct FinderFunction { }
    internal unsafe partial struct FinderHolder { }
    internal unsafe partial struct FinderStorage { }
    internal unsafe partial struct FlagByte { }
    internal unsafe partial struct FlagByte2 { }
    internal unsafe partial struct FlagByteB { }
    namespace @foreach
    {
        internal unsafe partial struct CountedTag { }
        internal unsafe partial struct EnumerableTag { }
    }
    namespace foreach_detail_
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct auto_any_base { }
        internal unsafe partial struct EnumeratorPair { }
        internal unsafe partial struct ForeachState { }
        internal unsafe partial struct ShortcutRange { }
    }
    internal unsafe partial struct function_base { }
    internal unsafe partial struct FunctionBase { }
    internal unsafe partial struct FunctionHolder { }
    internal unsafe partial struct HandleSlot { }
    internal unsafe partial struct HeldValue { }
    internal unsafe partial struct HeldValueType { }
    internal unsafe partial struct ic { }
    internal unsafe partial struct ie { }
    namespace io
    {
        internal unsafe partial struct bad_format_string { }
        namespace detail
        {
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            internal unsafe partial struct FormatState { }
            [StructLayout(LayoutKind.Sequential, Size = 3104)]
            internal unsafe partial struct RecordEntry { }
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            internal unsafe partial struct StreamState { }
        }
        internal unsafe partial struct format_error { }
        [StructLayout(LayoutKind.Sequential, Size = 76)]
        internal unsafe partial struct StreamBuffer { }
        [StructLayout(LayoutKind.Sequential, Size = 76)]
        internal unsafe partial struct StreamBuffer2 { }
        internal unsafe partial struct too_few_args { }
        internal unsafe partial struct too_many_args { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct LocaleHolder { }
    namespace mpl
    {
        internal unsafe partial struct CombinedState { }
        internal unsafe partial struct EmptyTag { }
        internal unsafe partial struct EnumeratorState { }
        internal unsafe partial struct IteratorState { }
        internal unsafe partial struct ObjectTag { }
        internal unsafe partial struct ReturnTag { }
        internal unsafe partial struct SequenceState { }
        internal unsafe partial struct TransitionState { }
        internal unsafe partial struct UnusedTagB { }
    }
    namespace multi_index
    {
        internal unsafe partial struct FileIndexContainer { }
        internal unsafe partial struct SortedIndexKey { }
        internal unsafe partial struct NameIndexKey { }
        namespace detail
        {
            internal unsafe partial struct NameIndex { }
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            internal unsafe partial struct NameIndexIterator { }
            internal unsafe partial struct SortedIndexIterator { }
            [StructLayout(LayoutKind.Sequential, Size = 124)]
            internal unsafe partial struct NameIndexNode { }
            [StructLayout(LayoutKind.Sequential, Size = 1180)]
            internal unsafe partial struct EntryNode { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct IndexHeader { }
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            internal unsafe partial struct IndexLink { }
            [StructLayout(LayoutKind.Sequential, Size = 140)]
            internal unsafe partial struct IndexNode { }
            [StructLayout(LayoutKind.Sequential, Size = 80)]
            internal unsafe partial struct NameNode { }
            internal unsafe partial struct NodeBuffer { }
        }
        internal unsafe partial struct EntryKey { }
        [StructLayout(LayoutKind.Sequential, Size = 20)]
        internal unsafe partial struct FileIndex { }
        internal unsafe partial struct NameKey { }
    }
    internal unsafe partial struct mutex { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct NativeOptionalIndex { }
    internal unsafe partial struct NodeOwner { }
    namespace numeric
    {
        internal unsafe partial struct bad_numeric_cast { }
        internal unsafe partial struct negative_overflow { }
        internal unsafe partial struct positive_overflow { }
    }
    internal unsafe partial struct ObjectBase { }
    namespace optional_detail
    {
        internal unsafe partial struct alb { }
        internal unsafe partial struct alc { }
        internal unsafe partial struct ald { }
        internal unsafe partial struct ale { }
        internal unsafe partial struct alf { }
        internal unsafe partial struct alg { }
        internal unsafe partial struct OptionalPresentationParametersListBase { }
        internal unsafe partial struct alr { }
        internal unsafe partial struct apk { }
        internal unsafe partial struct apl { }
        internal unsafe partial struct apm { }
        internal unsafe partial struct apz { }
        internal unsafe partial struct bvc { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct OptionalBase { }
        internal unsafe partial struct OptionalEntryHeaderBase { }
        internal unsafe partial struct OptionalFlag { }
        internal unsafe partial struct OptionalFlag2 { }
        internal unsafe partial struct OptionalFlag3 { }
        internal unsafe partial struct OptionalFlag4 { }
        internal unsafe partial struct OptionalAbsolutePathBase { }
        internal unsafe partial struct OptionalLocale { }
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal unsafe partial struct OptionalPath { }
        internal unsafe partial struct OptionalStorage { }
        [StructLayout(LayoutKind.Sequential, Size = 316)]
        internal unsafe partial struct OptionalValueStore { }
        internal unsafe partial struct ServerIpOptionalStore { }
    }
    internal unsafe partial struct OptionalAdjustment { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalBuffer { }
    internal unsafe partial struct OptionalEntryHeader { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalEventInfo { }
    internal unsafe partial struct OptionalFlag { }
    internal unsafe partial struct OptionalItemId { }
    [StructLayout(LayoutKind.Sequential, Size = 668)]
    internal unsafe partial struct OptionalPath { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalPresentationParameters { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct OptionalRelativePath { }
    internal unsafe partial struct OptionalServerIp { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PathVariant
    {
        internal unsafe partial struct convert_copy_into { }
        internal unsafe partial struct has_fallback_type_ { }
    }
    internal unsafe partial struct PidlHandle { }
    internal unsafe partial struct PointerElement { }
    internal unsafe partial struct RangePointer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct RangeSource { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct RawBlock
    {
        internal unsafe partial struct has_fallback_type_ { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe partial struct OptionalUInt64 { }
    namespace SafeBool
    {
        internal unsafe partial struct dummy { }
    }
    internal unsafe partial struct SharedHandle { }
    namespace SjHolder
    {
        internal unsafe partial struct dummy { }
    }
    namespace spirit
    {
        internal unsafe partial struct ParseMatch { }
        internal unsafe partial struct Scanner { }
        internal unsafe partial struct ScannerBase { }
        internal unsafe partial struct bpm { }
        internal unsafe partial struct SequenceParser { }
        internal unsafe partial struct SequenceParserHolder { }
        internal unsafe partial struct bpp { }
        internal unsafe partial struct AlternativeParser { }
        internal unsafe partial struct RepeatParser { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct bql { }
        internal unsafe partial struct OptionalParser { }
        internal unsafe partial struct OptionalParserHolder { }
        internal unsafe partial struct bta { }
        internal unsafe partial struct GroupParser { }
        namespace impl
        {
            internal unsafe partial struct ParserBufferHolder { }
            internal unsafe partial struct GrammarHelperBase { }
            internal unsafe partial struct GrammarHelper { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct ConcreteSequenceParser { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct ConcreteAlternativeParser { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct ConcreteRepeatParser { }
            internal unsafe partial struct FilterGrammarHelperBase { }
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            internal unsafe partial struct ConcreteOptionalParser { }
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal unsafe partial struct ConcreteGroupParser { }
        }
    }
    internal unsafe partial struct StreamAdapter { }
    internal unsafe partial struct StreamImpl { }
    [StructLayout(LayoutKind.Sequential, Size = 108)]
    internal unsafe partial struct StreamState { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PathOrItemIdVariant
    {
        internal unsafe partial struct assigner { }
        internal unsafe partial struct has_fallback_type_ { }
    }
    internal unsafe partial struct thread { }
    internal unsafe partial struct ThreadState { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ThreadStateHolder { }
    internal unsafe partial struct timer { }
    [StructLayout(LayoutKind.Sequential, Size = 316)]
    internal unsafe partial struct TransitionsPath { }
    internal unsafe partial struct TreeNode { }
    namespace tuples
    {
        internal unsafe partial struct FolderItemsTuple { }
        internal unsafe partial struct FolderItemsTie { }
        internal unsafe partial struct FolderItemsTieCons { }
        internal unsafe partial struct FolderItemTuple { }
        internal unsafe partial struct ItemIdValueTuple { }
        internal unsafe partial struct FolderItemTie { }
        internal unsafe partial struct FolderItemTieCons { }
        internal unsafe partial struct ItemIdTie { }
        internal unsafe partial struct FileIndexArgsTuple { }
        internal unsafe partial struct SortedIndexArgsTuple { }
        internal unsafe partial struct ItemTuple { }
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct ItemTupleCons { }
        internal unsafe partial struct ItemTupleHolder { }
        internal unsafe partial struct ItemTupleHolderCons { }
        internal unsafe partial struct ItemTupleLast { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct ItemTupleTail { }
        internal unsafe partial struct null_type { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct TieCons { }
        internal unsafe partial struct TieLast { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct TieTail { }
        internal unsafe partial struct TieTuple { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct UIntPair { }
        internal unsafe partial struct VectorTuple { }
    }
    internal unsafe partial struct ValueHolder { }
    internal unsafe partial struct VariantBase { }
    internal unsafe partial struct VariantStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct OptionalUInt32 { }
}
internal unsafe partial struct boost_foreach_argument_dependent_lookup_hack { }
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal unsafe partial struct ChangedFiles { }
internal unsafe partial struct ColumnsManager
{
    internal unsafe partial struct Column { }
}
internal unsafe partial struct CompareFindFileData { }
internal unsafe partial struct CompareInitialFileInfo { }
[StructLayout(LayoutKind.Sequential, Size = 260)]
internal unsafe partial struct CustomSettings { }
namespace DelayedIconJobs
{
    [StructLayout(LayoutKind.Sequential, Size = 3724)]
    internal unsafe partial struct DelayedIconJob { }
}
[StructLayout(LayoutKind.Sequential, Size = 256)]
internal unsafe partial struct DeletableIcon { }
internal unsafe partial struct DimensionalSize { }
internal unsafe partial struct DirectoryContents { }
[StructLayout(LayoutKind.Sequential, Size = 1180)]
internal unsafe partial struct DirectoryManager { }
internal unsafe partial struct DirectoryPresenter { }
[StructLayout(LayoutKind.Sequential, Size = 796)]
internal unsafe partial struct DirectorySize { }
[StructLayout(LayoutKind.Sequential, Size = 248)]
internal unsafe partial struct DirectoryWatcher
{
    internal unsafe partial struct EventFileInfo { }
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe partial struct DynamicColumns
{
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct Column { }
}
internal unsafe partial struct ExceptionHandle { }
internal unsafe partial struct ExceptionRoot { }
internal unsafe partial struct FavoriteList { }
internal unsafe partial struct Favorites { }
internal unsafe partial struct FavoritesMenu { }
internal unsafe partial struct FileAttributes { }
internal unsafe partial struct FileAttributesNames { }
internal unsafe partial struct FileInfoLoader
{
    internal unsafe partial struct DirectorySizeCompare { }
    internal unsafe partial struct Job { }
    [StructLayout(LayoutKind.Sequential, Size = 172)]
    internal unsafe partial struct Thread { }
}
[StructLayout(LayoutKind.Sequential, Size = 460)]
internal unsafe partial struct FileListIndex
{
    internal unsafe partial struct FileSorter { }
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe partial struct FileName { }
internal unsafe partial struct FileNameMask { }
namespace FileParameters
{
    [StructLayout(LayoutKind.Sequential, Size = 36)]
    internal unsafe partial struct Size { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct Time { }
}
internal unsafe partial struct FileTypeCreateInfo { }
[StructLayout(LayoutKind.Sequential, Size = 2264)]
internal unsafe partial struct FindFileData { }
internal unsafe partial struct FindFileDataFilter { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe partial struct FirstSearchWordInfo { }
internal unsafe partial struct FoundFile { }
internal unsafe partial struct GcHandleHolder { }
internal unsafe partial struct GcHandleHolder2 { }
internal unsafe partial struct GcHandleHolderW { }
internal unsafe partial struct GcHandleOwner { }
internal unsafe partial struct GcHandleSharer { }
[StructLayout(LayoutKind.Sequential, Size = 128)]
internal unsafe partial struct GcHandleSlot { }
internal unsafe partial struct GeneralSettings { }
internal unsafe partial struct HandleOwner
{
    internal unsafe partial struct Payload { }
}
internal unsafe partial struct HandlerRoot { }
internal unsafe partial struct HandleSlot { }
internal unsafe partial struct HandleSlotAlt { }
internal unsafe partial struct HandleSlotRef { }
[StructLayout(LayoutKind.Sequential, Size = 108)]
internal unsafe partial struct HighlightedFilesTimer { }
internal unsafe partial struct HWND__ { }
internal unsafe partial struct IEnumIDList { }
internal unsafe partial struct ImageCollectionHolder { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe partial struct IncrementalBool { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal unsafe partial struct InitialFileInfo { }
[StructLayout(LayoutKind.Sequential, Size = 208)]
internal unsafe partial struct InvokeProxyHandle { }
internal unsafe partial struct IShellFolder { }
internal unsafe partial struct IShellIconExtraction { }
[StructLayout(LayoutKind.Sequential, Size = 288)]
internal unsafe partial struct ItemIdList { }
namespace j
{
    internal unsafe partial struct NarrowText { }
}
internal unsafe partial struct SharedPointer { }
[StructLayout(LayoutKind.Sequential, Size = 172)]
internal unsafe partial struct KkItem { }
internal unsafe partial struct kn { }
internal unsafe partial struct ko { }
internal unsafe partial struct ku { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe partial struct ListIconsCache
{
    internal unsafe partial struct BitmapWithChecksum { }
}
namespace msclr
{
    internal unsafe partial struct EventHandleHolder { }
    internal unsafe partial struct WatcherReference { }
}
[StructLayout(LayoutKind.Sequential, Size = 88)]
internal unsafe partial struct NativePageSlot { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal unsafe partial struct NonThemedTab { }
[StructLayout(LayoutKind.Sequential, Size = 340)]
internal unsafe partial struct PathMatchCharacteristics { }
internal unsafe partial struct PhiSearchClient { }
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal unsafe partial struct PictureIconInfo { }
internal unsafe partial struct PicturesToIconInfo { }
internal unsafe partial struct PointerElement { }
internal unsafe partial struct PresentationParameters { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe partial struct PresentationParametersList
{
    internal unsafe partial struct ReferenceValue { }
}
[StructLayout(LayoutKind.Sequential, Size = 76)]
internal unsafe partial struct PriorityGroups
{
    [StructLayout(LayoutKind.Sequential, Size = 1136)]
    internal unsafe partial struct Group { }
}
[StructLayout(LayoutKind.Sequential, Size = 68)]
internal unsafe partial struct QuickPathTextTransitions { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal unsafe partial struct RelativePath { }
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal unsafe partial struct ReparseData { }
internal unsafe partial struct SearchController
{
    [StructLayout(LayoutKind.Sequential, Size = 492)]
    internal unsafe partial struct AbsolutePathData { }
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal unsafe partial struct SearchFilter { }
internal unsafe partial struct SearchPathControllerImpl
{
    [StructLayout(LayoutKind.Sequential, Size = 324)]
    internal unsafe partial struct ApplyScore { }
}
[StructLayout(LayoutKind.Sequential, Size = 2500)]
internal unsafe partial struct SearchProgress { }
internal unsafe partial struct ServerIP { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe partial struct ServerName { }
internal unsafe partial struct ServerPathLess { }
[StructLayout(LayoutKind.Sequential, Size = 1180)]
internal unsafe partial struct SettingValue { }
[StructLayout(LayoutKind.Sequential, Size = 344)]
internal unsafe partial struct ShareInfo { }
internal unsafe partial struct ShellDirectoryWatcher { }
internal unsafe partial struct ShellIconExtractionImpl { }
internal unsafe partial struct ShellIconExtractionModel { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe partial struct SHGetImageListWrapper { }
internal unsafe partial struct SizeColumnInfo { }
internal unsafe partial struct Startup { }
namespace std
{
    internal unsafe partial struct _Aux_cont { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct _Container_base_aux { }
    internal unsafe partial struct _Different_checked_iterator_base_type_tag { }
    internal unsafe partial struct _Iterator_base_aux { }
    internal unsafe partial struct _Nonscalar_ptr_iterator_tag { }
    internal unsafe partial struct _Range_checked_iterator_tag { }
    internal unsafe partial struct _Scalar_ptr_iterator_tag { }
    internal unsafe partial struct _Swap_move_tag { }
    internal unsafe partial struct _Unchanged_checked_iterator_base_type_tag { }
    internal unsafe partial struct _Undefined_move_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct IntVector { }
    internal unsafe partial struct IntVectorAlt { }
    internal unsafe partial struct ace { }
    internal unsafe partial struct IntAllocator { }
    internal unsafe partial struct ByteVectorAlt { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct Adjustment { }
    internal unsafe partial struct afh { }
    internal unsafe partial struct ItemIdConstIteratorAlt { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct ItemIdVectorAlt { }
    internal unsafe partial struct ItemIdIteratorAlt { }
    internal unsafe partial struct PidlVector { }
    internal unsafe partial struct ItemIdAllocatorAlt { }
    internal unsafe partial struct ItemIdAuxContainerHolder { }
    internal unsafe partial struct PidlAllocator { }
    internal unsafe partial struct aiq { }
    internal unsafe partial struct BlockEntryIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntVectorIterator { }
    internal unsafe partial struct ajp { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntDequeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntDequeConstIterator { }
    internal unsafe partial struct IntVectorConstIterator { }
    internal unsafe partial struct IntDeque { }
    internal unsafe partial struct ajz { }
    internal unsafe partial struct IntPointerAllocator { }
    internal unsafe partial struct akc { }
    internal unsafe partial struct ala { }
    internal unsafe partial struct SettingValueAllocator { }
    internal unsafe partial struct Allocator { }
    internal unsafe partial struct AllocatorHolder { }
    internal unsafe partial struct AllocatorRef { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct AbsolutePathDequeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct AbsolutePathDequeConstIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct AbsolutePathDeque { }
    internal unsafe partial struct amh { }
    internal unsafe partial struct AbsolutePathPointerAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct amk { }
    internal unsafe partial struct ColumnComparer { }
    internal unsafe partial struct DelayedIconJobVector { }
    internal unsafe partial struct DelayedIconJobAllocator { }
    internal unsafe partial struct ArrayHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ArrayIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct AskPosition { }
    internal unsafe partial struct AuxContainerAllocator { }
    internal unsafe partial struct AuxContainerHolder { }
    internal unsafe partial struct WideStringSet { }
    namespace WideStringTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 324)]
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct FileNameComparer { }
    namespace AyrTree
    {
        internal unsafe partial struct const_iterator { }
    }
    namespace AyvTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 52)]
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct AyxAllocator { }
    internal unsafe partial struct BacBuffer { }
    internal unsafe partial struct bad_cast { }
    internal unsafe partial struct BadBuffer { }
    internal unsafe partial struct LoaderThreadPointerAllocator { }
    internal unsafe partial struct BafBuffer { }
    internal unsafe partial struct DirectorySizeTreeAllocator { }
    internal unsafe partial struct BaseIterator { }
    internal unsafe partial struct BbsBuffer { }
    internal unsafe partial struct FileNameTreeNodeAllocator { }
    internal unsafe partial struct BccBuffer { }
    internal unsafe partial struct WideStringTreeNodeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PointerDequeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PointerDequeConstIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct PointerDeque { }
    internal unsafe partial struct BcjBuffer { }
    internal unsafe partial struct WideStringPointerAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BcnView { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BcoView { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct BcrRange { }
    internal unsafe partial struct BcsBuffer { }
    internal unsafe partial struct BctAllocator { }
    internal unsafe partial struct BlockAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BlockCursor { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BlockEndCursor { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BlockPosition { }
    internal unsafe partial struct PositionVertexPointerVector { }
    internal unsafe partial struct PositionVertexPointerAllocator { }
    internal unsafe partial struct bnu { }
    internal unsafe partial struct bog { }
    internal unsafe partial struct SpiritImplPointerVector { }
    internal unsafe partial struct bol { }
    internal unsafe partial struct BoolPointerAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct BoostVector { }
    internal unsafe partial struct SpiritImplPointerAllocator { }
    internal unsafe partial struct GrammarNodePointerVector { }
    internal unsafe partial struct GrammarNodeOwner { }
    internal unsafe partial struct GrammarNodePointerAllocator { }
    internal unsafe partial struct bpl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntDequeIteratorAlt { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntDequeConstIteratorAlt { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct IntDequeAlt { }
    internal unsafe partial struct bsg { }
    internal unsafe partial struct FilterGrammarHelperPointerVector { }
    internal unsafe partial struct bsj { }
    internal unsafe partial struct CharPointerPointerAllocator { }
    internal unsafe partial struct FilterGrammarHelperPointerAllocator { }
    internal unsafe partial struct FilterNodePointerVector { }
    internal unsafe partial struct FilterNodeOwner { }
    internal unsafe partial struct FilterNodePointerAllocator { }
    internal unsafe partial struct bsx { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct bti { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct bud { }
    internal unsafe partial struct BufferBlock { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct BufferHeader { }
    internal unsafe partial struct BufferHolder { }
    internal unsafe partial struct BufferOwner { }
    internal unsafe partial struct BufferOwnerB { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct BufferRange { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct BufferSource { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct BufferStorage { }
    internal unsafe partial struct buh { }
    internal unsafe partial struct bun { }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe partial struct buo { }
    internal unsafe partial struct bvd { }
    internal unsafe partial struct bvg { }
    internal unsafe partial struct bvh { }
    internal unsafe partial struct ByteAllocator { }
    internal unsafe partial struct ByteAllocatorB { }
    internal unsafe partial struct ByteBufferBase { }
    internal unsafe partial struct ByteCharHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ByteIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct ByteVector { }
    internal unsafe partial struct CallbackList { }
    internal unsafe partial struct ChangedFileSetContainer
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct CharacterAllocator { }
    internal unsafe partial struct CharacterFacet { }
    internal unsafe partial struct CharBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct CharCursor { }
    internal unsafe partial struct CharFacet { }
    internal unsafe partial struct CharRange { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct CharRangeResult { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct CharSequence { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct CheckedIterator { }
    internal unsafe partial struct CheckedIteratorWrapper { }
    internal unsafe partial struct ConstIteratorBase
    {
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct ContainerBase { }
    internal unsafe partial struct DequeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct DequeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct DequeStorage { }
    internal unsafe partial struct DirectorySizeAllocator { }
    namespace DirectorySizeTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 740)]
        internal unsafe partial struct _Node { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct DirectorySizeVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IntVectorIteratorAlt { }
    internal unsafe partial struct PriorityGroupsTree
    {
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct PicturesToIconInfoTree
    {
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct ViewsPicturesTree
    {
        internal unsafe partial struct const_iterator { }
    }
    namespace ColumnSet
    {
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct ViewsPicturesMap { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct SharedPresentationParametersVector { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct PriorityGroupVector { }
    internal unsafe partial struct IntAllocatorAlt { }
    internal unsafe partial struct ElementAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 316)]
    internal unsafe partial struct ElementIterator { }
    namespace PriorityGroupsTreeNodes
    {
        [StructLayout(LayoutKind.Sequential, Size = 324)]
        internal unsafe partial struct _Node { }
    }
    namespace PicturesToIconInfoTreeNodes
    {
        [StructLayout(LayoutKind.Sequential, Size = 324)]
        internal unsafe partial struct _Node { }
    }
    namespace ViewsPicturesTreeNodes
    {
        [StructLayout(LayoutKind.Sequential, Size = 324)]
        internal unsafe partial struct _Node { }
    }
    namespace ColumnSetTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct exception { }
    internal unsafe partial struct SharedPresentationParametersAllocator { }
    internal unsafe partial struct ShortcutFileListAllocator { }
    internal unsafe partial struct FileIconSetContainer { }
    internal unsafe partial struct FileInfoVector { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct FileList { }
    internal unsafe partial struct FileNameHolder { }
    internal unsafe partial struct FileNameSet { }
    namespace FileNameTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 1052)]
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct FileNameVector { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal unsafe partial struct FileSet
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct iterator { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct FileTypeCursor { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct FileTypeRange { }
    internal unsafe partial struct FindFileAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct FindRangeHolder { }
    internal unsafe partial struct PriorityGroupsTreeValue { }
    internal unsafe partial struct PicturesToIconInfoTreeValue { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct FlagSet { }
    internal unsafe partial struct ViewsPicturesTreeValue { }
    internal unsafe partial struct ColumnSetValue { }
    internal unsafe partial struct forward_iterator_tag { }
    internal unsafe partial struct FoundFileAllocator { }
    internal unsafe partial struct GCHandleAllocator { }
    internal unsafe partial struct HandleAllocator { }
    internal unsafe partial struct HandleBlock { }
    internal unsafe partial struct HandleBufferHolder { }
    internal unsafe partial struct HandleStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct HandleWrapper { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct IconJobQueue { }
    internal unsafe partial struct IndexStorage { }
    internal unsafe partial struct input_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct InputIter { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct InputRange { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct InsertIter { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct InsertPos { }
    internal unsafe partial struct InvokeProxyHandleAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct InvokeProxyHandleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct InvokeProxyIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct ItemBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct ItemContainer { }
    internal unsafe partial struct ItemIdAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ItemIdConstIterator { }
    internal unsafe partial struct ItemIdIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct ItemIdVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct ItemRange { }
    internal unsafe partial struct IteratorBase { }
    internal unsafe partial struct IteratorBaseAlt { }
    internal unsafe partial struct IteratorBaseCore { }
    internal unsafe partial struct IteratorBaseWrapper { }
    internal unsafe partial struct IteratorHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct IterCursor { }
    internal unsafe partial struct PrefixImageAllocator { }
    internal unsafe partial struct TitleInfoAllocator { }
    namespace LinkList
    {
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct LinkNodeAllocator { }
    internal unsafe partial struct ListNodeBase
    {
        [StructLayout(LayoutKind.Sequential, Size = 320)]
        internal unsafe partial struct _Node { }
    }
    internal unsafe partial struct ListPointerBase { }
    internal unsafe partial struct ListValueBase { }
    internal unsafe partial struct locale
    {
        internal unsafe partial struct facet { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 316)]
    internal unsafe partial struct LocaleData { }
    internal unsafe partial struct MarkerBuffer { }
    internal unsafe partial struct NameComparer { }
    internal unsafe partial struct NarrowStdString { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct NativeColumnList { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct PrefixImageVector { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct NativePageVector { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct NativePositionVector { }
    internal unsafe partial struct NativeResultList { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct NativeTitleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct NativeViewIconList { }
    internal unsafe partial struct NativeViewList { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal unsafe partial struct NativeWideString { }
    internal unsafe partial struct NodeAllocator { }
    internal unsafe partial struct NodeComparer { }
    internal unsafe partial struct NodeLinkAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal unsafe partial struct NodeList
    {
        internal unsafe partial struct _Node { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct ListIterator { }
        internal unsafe partial struct ListIteratorBase { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PriorityGroupIterator { }
    internal unsafe partial struct WideStringLess { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ShortcutFileListIterator { }
    internal unsafe partial struct OutputStream
    {
        internal unsafe partial struct sentry { }
    }
    internal unsafe partial struct OutStream { }
    internal unsafe partial struct OwnedBlock { }
    internal unsafe partial struct PairAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 424)]
    internal unsafe partial struct PathEntry { }
    internal unsafe partial struct PathEntryAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct PathEntryVector { }
    namespace PathTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 508)]
        internal unsafe partial struct _Node { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal unsafe partial struct PathTreeMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct const_iterator { }
    }
    internal unsafe partial struct PathTreeNodeAllocator { }
    internal unsafe partial struct PluginHandleAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct PluginHandleVector { }
    internal unsafe partial struct CachedBitmapVector { }
    internal unsafe partial struct PointerAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PointerIterator2 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct PointerRange { }
    internal unsafe partial struct ProxyHolder { }
    internal unsafe partial struct CachedBitmapAllocator { }
    internal unsafe partial struct random_access_iterator_tag { }
    internal unsafe partial struct RandomIteratorBase { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct RangeIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct RangeVector { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct RangeView { }
    internal unsafe partial struct RecordAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct RecordVector { }
    internal unsafe partial struct ReferenceValueAllocator { }
    internal unsafe partial struct RelativePathAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct RelativePathIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct RelativePathVector { }
    internal unsafe partial struct SearchProgressAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct SeekResult { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct SequenceCursor { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct SequenceCursorAlt { }
    internal unsafe partial struct ServerPathAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct ServerPathDeque { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct ServerPathPosition { }
    namespace ServerPathRange
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct Cursor { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct EndCursor { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct ShortcutFileList { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct SliceCursor { }
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe partial struct SliceRange { }
    internal unsafe partial struct SlotStorage { }
    internal unsafe partial struct StorageHolder { }
    internal unsafe partial struct StorageHolderAlt { }
    internal unsafe partial struct StoragePointer { }
    internal unsafe partial struct StreamBufferBase { }
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal unsafe partial struct StringBufferView { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct StringStorage { }
    internal unsafe partial struct TableStorage { }
    internal unsafe partial struct TitleVertexAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct UintBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct UintRange { }
    namespace UIntSetTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe partial struct _Node { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe partial struct PathOrItemIdVariantVector { }
    internal unsafe partial struct ValueAllocator { }
    internal unsafe partial struct ValueWrapper { }
    internal unsafe partial struct VectorAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct VectorBase { }
    internal unsafe partial struct VectorBuffer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct VectorConstIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct VectorIterator { }
    internal unsafe partial struct VectorIteratorHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct VectorStorage { }
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal unsafe partial struct VectorTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct const_iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct iterator { }
    }
    internal unsafe partial struct VertexAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe partial struct VertexIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal unsafe partial struct VertexVector { }
    internal unsafe partial struct ViewHandle { }
    internal unsafe partial struct PathOrItemIdVariantIterator { }
    internal unsafe partial struct PathOrItemIdVariantAllocator { }
    internal unsafe partial struct WideCharHolder { }
    internal unsafe partial struct WrappedBlock { }
}
internal unsafe partial struct Win32ExceptionHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal unsafe partial struct SymbolicLink { }
[StructLayout(LayoutKind.Sequential, Size = 180)]
internal unsafe partial struct TabPainterSelector { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe partial struct tagSAFEARRAY { }
namespace tbb
{
    namespace @internal { }
    internal unsafe partial struct AtomicCount { }
    internal unsafe partial struct AtomicFlag { }
    internal unsafe partial struct AtomicValue { }
    internal unsafe partial struct auto_partitioner
    {
        internal unsafe partial struct partition_type { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal unsafe partial struct BlockedRange { }
    internal unsafe partial struct empty_task { }
    namespace @internal
    {
        internal unsafe partial struct allocate_child_proxy { }
        internal unsafe partial struct allocate_continuation_proxy { }
        internal unsafe partial struct allocate_root_with_context_proxy { }
        internal unsafe partial struct AtomicCounter { }
        internal unsafe partial struct concurrent_vector_base_v3
        {
            internal unsafe partial struct segment_t { }
        }
        internal unsafe partial struct partition_type_base { }
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal unsafe partial struct StartForTask { }
        internal unsafe partial struct TaggedItem { }
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal unsafe partial struct task_prefix { }
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal unsafe partial struct VectorSegmentHeader { }
        internal unsafe partial struct version_tag_v3 { }
    }
    internal unsafe partial struct SearchBlock { }
    internal unsafe partial struct SegmentTableOwner { }
    internal unsafe partial struct spin_mutex
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal unsafe partial struct scoped_lock { }
    }
    internal unsafe partial struct split { }
    internal unsafe partial struct task { }
    internal unsafe partial struct UnsignedBlock { }
}
[StructLayout(LayoutKind.Sequential, Size = 340)]
internal unsafe partial struct TestErrors
{
    internal unsafe partial struct AutoPrefix { }
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe partial struct TestRunner
{
    internal unsafe partial struct Apply { }
}
internal unsafe partial struct TestsAutoDeleteFile { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal unsafe partial struct TextTransitionsModel { }
[StructLayout(LayoutKind.Sequential, Size = 104)]
internal unsafe partial struct ThemedTab { }
internal unsafe partial struct TimerDelay { }
internal unsafe partial struct tm { }
[StructLayout(LayoutKind.Sequential, Size = 2608)]
internal unsafe partial struct TreeTabPageTitleInfo { }
[StructLayout(LayoutKind.Sequential, Size = 2944)]
internal unsafe partial struct TreeTabPageTitlePositionVertex { }
[StructLayout(LayoutKind.Sequential, Size = 7756)]
internal unsafe partial struct TreeTabPageTitleVertex { }
internal unsafe partial struct type_info { }
internal unsafe partial struct ViewsPicturesManager { }
internal unsafe partial struct WaitHandleBase
{
    internal unsafe partial struct SharedEvent { }
}
internal unsafe partial struct WatcherRoot { }
internal unsafe partial struct WorkerThread
{
    internal unsafe partial struct ExecutionInfo { }
}
