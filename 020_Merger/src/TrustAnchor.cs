using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
internal sealed partial class TrustAnchor {
/// <summary>
/// Routes control after an exception or a leave. With an exception, queued transfers are dropped
/// and every covering clause is checked in array order. Without one, the leave target is queued
/// first and only kind 4 clauses react. Kind 4 queues its handler, kind 1 only on exception, kind 2
/// queues its filter together with the exception, and kind 0 matches on the catch type.
/// </summary>
private void UnwindToHandler ( object exception,uint code ) {
bool hasException = exception != null;
this.pendingException = exception;
if ( hasException ) {
this.bus.Clear ( ) ;
}
this.hasPendingError = hasException;
if ( !hasException ) {
this.bus.Push ( new TrustAnchor.ControlTransfer ( code ) ) ;
}
foreach ( ExceptionHandler handler in this.exceptionClauses ) {
if ( this.IsWithinRange ( this.currentOffset,handler.GetTryStart ( ),handler.GetTryEnd ( ) ) ) {
switch ( handler.GetKind ( ) ) {
case 4 :
// A leave whose target is still inside the same try range does not run this clause. Any other
// leave, or any exception, does.
if ( !hasException && this.IsWithinRange ( code,handler.GetTryStart ( ),handler.GetTryEnd ( ) ) ) {
continue;
}
this.bus.Push ( new TrustAnchor.ControlTransfer ( handler.GetHandlerOffset ( ) ) ) ;
continue;
case 1 :
if ( !hasException ) {
continue;
}
this.bus.Push ( new TrustAnchor.ControlTransfer ( handler.GetHandlerOffset ( ) ) ) ;
continue;
case 2 :
if ( !hasException ) {
continue;
}
this.bus.Push ( new TrustAnchor.ControlTransfer ( handler.GetFilterOffset ( ),exception ) ) ;
continue;
case 0 :
break;
default :
continue;
}
if ( hasException ) {
Type thrownType = exception.GetType ( );
Type catchType = this.ResolveTypeToken ( handler.GetCatchTypeToken ( ),true );
// IsSubclassOf is false for the type itself, hence the equality test. Interfaces never match here.
if ( thrownType == catchType || thrownType.IsSubclassOf ( catchType ) ) {
this.bus.Push ( new TrustAnchor.ControlTransfer ( handler.GetHandlerOffset ( ),exception ) ) ;
// Once a catch clause accepts the exception, it no longer counts as pending for the steps that
// follow.
this.hasPendingError = false;
}
}
}
}
this.ProcessPendingFrames ( ) ;
}
private void PushInt32Type ( ValueBase operand ) {
this.ConvertValueTo ( typeof ( int ) ) ;
}
private void Halt ( ) {
this.halted = true;
}
private static Exception CreateMethodAccessException (string methodName,string typeName ) {
return new MethodAccessException ( TrustAnchor.BuildErrorMessage ( ResourceStrings.GetString ( -1934657836 ) + methodName + ResourceStrings.GetString ( -1934657800 ),ResourceStrings.GetString ( -1934658520 ) + typeName + ResourceStrings.GetString ( -1934657800 ) ) ) ;
}
private void ExecuteCompare ( ValueBase operand ) {
ValueBase right = this.PopStack ( );
ValueBase left = this.PopStack ( );
this.PushResult ( this.ShiftRight ( left,right,true ) ) ;
}
private void ExecuteArrayLength ( ValueBase operand ) {
System.Array array = ( System.Array ) this.PopStack ( ).ToObject ( );
ShortValue length = new ShortValue ( );
// The length is pushed as an int32 stack value.
length.SetValue ( array.Length ) ;
this.PushResult ( length ) ;
}
private void ExecuteLoadTrue ( ValueBase operand ) {
this.ConvertToUnsignedLong ( true ) ;
}
/// <summary>
/// Only generic method definitions are considered. The parameter count and generic arity must both
/// match the record. A null entry in the record matches any type.
/// </summary>
private MethodBase ResolveMethod ( EntryRecord record ) {
System.Type declaringType = this.ResolveTypeToken ( record.GetPrimaryEntry ( ).GetToken ( ),false );
bool matches ;
System.Type[] genericArguments = null;
ByteBuffer2[] secondaryEntries = record.GetSecondaryEntries ( );
if ( secondaryEntries != null ) {
genericArguments = new System.Type[secondaryEntries.Length];
int index;
for ( index = 0; index < genericArguments.Length; index++ ) {
ByteBuffer2 entry = secondaryEntries[index];
if ( entry != null ) {
genericArguments[index] = this.ResolveTypeToken ( entry.GetToken ( ),true );
}
}
}
System.Reflection.MemberInfo[] members = declaringType.GetMember ( record.GetName ( ),TrustAnchor.GetBindingFlags ( record.HasFirstFlag ( ) ) );
System.Reflection.MethodInfo found = null;
foreach ( System.Reflection.MemberInfo member in members ) {
System.Reflection.MethodInfo candidate = ( System.Reflection.MethodInfo ) ( object ) member;
if ( candidate.IsGenericMethodDefinition ) {
System.Reflection.ParameterInfo[] parameters = candidate.GetParameters ( );
if ( parameters.Length == record.GetChildEntries ( ).Length && candidate.GetGenericArguments ( ).Length == record.GetSecondaryEntries ( ).Length ) {
matches = true;
int position;
// Position -1 checks the return type against the record's last entry before the parameters are
// checked.
for ( position = -1; position < parameters.Length; position++ ) {
System.Type parameterType = position == -1?candidate.ReturnType:parameters[position].ParameterType;
if ( genericArguments != null && parameterType.IsGenericParameter && parameterType.DeclaringMethod != null ) {
// Method-level generic parameters are replaced by the resolved arguments. A null argument leaves
// the parameter open for the check.
parameterType = genericArguments[parameterType.GenericParameterPosition] ?? parameterType;
}
ByteBuffer2 expected = position == -1?record.GetLastEntry ( ):record.GetChildEntries ( ) [ position ];
if ( expected != null && !this.IsCompatibleType ( parameterType,expected ) ) {
matches = false;
break;
}
}
if ( matches ) {
found = candidate;
break;
}
}
}
}
// No candidate matching name, arity and every non-null entry throws rather than falling back to a
// non-generic overload.
if ( found == null ) {
throw new Exception ( string.Format ( ResourceStrings.GetString ( -1934658059 ),declaringType.Name,record.GetName ( ) ) ) ;
}
return found.MakeGenericMethod ( genericArguments ) ;
}
private void PushUInt32Type ( ValueBase operand ) {
this.ConvertValueTo ( typeof ( uint ) ) ;
}
/// <summary>
/// Operands are int64 values. The unsigned path reinterprets them as ulong, so checked 0 - 1 throws
/// OverflowException instead of wrapping to ulong.MaxValue.
/// </summary>
private static ValueBase Subtract (ValueBase left,ValueBase right,bool isChecked,bool isUnsigned ) {
if ( !isUnsigned ) {
long leftValue = ( ( Int64Variant ) ( object ) left ).Value ( );
long rightValue = ( ( Int64Variant ) ( object ) right ).Value ( );
long difference;
if ( isChecked ) {
difference = checked ( leftValue - rightValue );
}
else {
difference = leftValue - rightValue;
}
Int64Variant signedResult = new Int64Variant ( );
signedResult.Value ( difference ) ;
return signedResult;
}
ulong leftUnsigned = ( ulong ) ( ( Int64Variant ) ( object ) left ).Value ( );
ulong rightUnsigned = ( ulong ) ( ( Int64Variant ) ( object ) right ).Value ( );
ulong unsignedDifference;
if ( isChecked ) {
unsignedDifference = checked ( leftUnsigned - rightUnsigned );
}
else {
unsignedDifference = leftUnsigned - rightUnsigned;
}
Int64Variant unsignedResult = new Int64Variant ( );
unsignedResult.Value ( ( long ) unsignedDifference ) ;
return unsignedResult;
}
/// <summary>
/// Results are cached per token under a lock held for the whole resolution. If ResolveFieldInfo
/// clears cacheable, the field is resolved again on every request.
/// </summary>
private FieldInfo ResolveField (int token ) {
System.Reflection.FieldInfo field;
Dictionary < int,object > cache = TrustAnchor.ResolvedMembers;
lock ( cache ) {
bool cacheable = true;
object cached;
if ( cacheable && TrustAnchor.ResolvedMembers.TryGetValue ( token,out cached ) ) {
field = ( System.Reflection.FieldInfo ) cached;
}
else {
ByteBuffer2 clause = TrustAnchor.GetExceptionClause ( token );
field = this.ResolveFieldInfo ( token,clause,ref cacheable );
if ( cacheable ) {
TrustAnchor.ResolvedMembers.Add ( token,field ) ;
}
}
// The access demand runs on cache hits too, so caching never skips the check.
this.DemandSecurityAccess ( ( MemberInfo ) field ) ;
return field;
}
}
private void ExecuteLoadRawType ( ValueBase operand ) {
this.PushArrayElementOfType ( TrustAnchor.ObjectType ) ;
}
private object InvokeWithRecovery ( MethodBase method,object target,object[] arguments,bool isVirtual ) {
// Without dynamic code support, every call goes through reflection and nothing is counted or
// cached.
if ( !TrustAnchor.InterceptSettings.supportsDynamicCode ) {
return this.InvokeMethod ( method,target,arguments ) ;
}
TrustAnchor.MethodKey key = new TrustAnchor.MethodKey ( method,isVirtual );
TrustAnchor.CachedInvoker invoker = this.FindCachedMethod ( key );
if ( invoker == null ) {
Dictionary < MethodBase,int > counts = this.invocationCounts;
bool useInvoker;
lock ( counts ) {
int count;
this.invocationCounts.TryGetValue ( method,out count );
// The invoker is built on the 51st call of a method. Until then each call goes through reflection
// and bumps the count.
useInvoker = count >= 50;
if ( !useInvoker ) {
this.invocationCounts[method] = count + 1;
}
}
// && binds tighter than ||. The invoker is used once the count threshold is reached, or for calls
// plain reflection cannot express: a non-virtual instance call with a null target, by-ref
// parameters, or varargs.
useInvoker = useInvoker || !isVirtual && target == null && !method.IsStatic && !method.IsConstructor || TrustAnchor.HasByRefParameter ( method ) || ( method.CallingConvention & CallingConventions.Any ) == CallingConventions.VarArgs;
if ( !useInvoker ) {
return this.InvokeMethod ( method,target,arguments ) ;
}
invoker = this.GetCachedMethod ( key ) ;
counts = this.invocationCounts;
lock ( counts ) {
// The count is dropped once an invoker exists, because later calls hit the invoker cache instead.
this.invocationCounts.Remove ( method ) ;
}
}
return invoker.Invoke ( target,arguments ) ;
}
private void ExecuteMultiplyUnchecked ( ValueBase operand ) {
ValueBase right = this.PopStack ( );
ValueBase left = this.PopStack ( );
this.PushResult ( this.Multiply ( left,right,false,false ) ) ;
}
/// <summary>
/// Runs a protected callee in a fresh nested runtime. The signature at the offset fixes the
/// argument count. Arguments are popped last-first, so the final parameter comes off the stack
/// first.
/// </summary>
private void InvokeCall (int offset,System.Type[] typeArguments,System.Type[] methodArguments,bool isVirtualCall ) {
this.activeContext.GetBaseStream ( ).Seek ( ( long ) offset,SeekOrigin.Begin ) ;
this.NoOpFrameHandler ( this.activeContext ) ;
PageHeader header = this.ReadSignature ( this.activeContext );
this.ThrowIfInvalidMethod ( header ) ;
int count = header.GetSections ( ).Length;
object[] values = new object[count];
ValueBase[] originals = new ValueBase[count];
if ( this.constrainedType != null & isVirtualCall ) {
// When HasFlag8 is false, section 0 is the receiver and is left out of the constrained lookup.
int firstParameter = header.HasFlag8 ( ) ? 0 : 1;
System.Type[] parameterTypes = new System.Type[count - firstParameter];
int parameterIndex;
for ( parameterIndex = count - 1; parameterIndex >= firstParameter; parameterIndex-- ) {
parameterTypes[parameterIndex - firstParameter] = this.ResolveTypeToken ( header.GetSections ( ) [ parameterIndex ].GetTypeToken ( ),true );
}
System.Reflection.MethodInfo constrainedMethod = this.constrainedType.GetMethod ( header.GetTitle ( ),BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetProperty | BindingFlags.SetProperty,null,parameterTypes,null );
// The constraint applies to exactly one call and is cleared whether or not a method was found.
this.constrainedType = null;
if ( constrainedMethod != null ) {
this.InvokeMethod ( ( MethodBase ) constrainedMethod,true ) ;
return;
}
}
int index;
for ( index = count - 1; index >= 0; index-- ) {
ValueBase value = this.PopStack ( );
originals[index] = value;
CopyableBase copyable = value as CopyableBase;
if ( copyable != null ) {
// By-ref slots are dereferenced so the callee gets the value. The finally block below writes the
// callee's value back to the same slot.
value = this.ReadOperand ( copyable );
}
if ( value.GetValueType ( ) != null ) {
value = ValueConverter.FromObject ( null,value.GetValueType ( ) ).ConvertFrom ( value );
}
ValueBase converted = ValueConverter.FromObject ( null,this.ResolveTypeToken ( header.GetSections ( ) [ index ].GetTypeToken ( ),true ) ).ConvertFrom ( value );
values[index] = converted.ToObject ( );
switch ( index ) {
case 0 :
// A virtual call needs a receiver. A null receiver throws NullReferenceException here, before the
// nested runtime starts.
if ( !isVirtualCall || header.HasFlag8 ( ) || values[index] != null ) {
continue;
}
throw new NullReferenceException ( ) ;
default :
continue;
}
}
TrustAnchor nested = new TrustAnchor ( this.context2 ) ;
int restoreIndex;
object[] assemblies = new object[]{ this.module.Assembly } ;
object result;
try {
result = nested.ExecuteFromStream ( this.assemblyStream,offset,values,typeArguments,methodArguments,assemblies ) ;
}
finally {
for ( restoreIndex = 0; restoreIndex < originals.Length; restoreIndex++ ) {
CopyableBase target;
if ( ( target = ( object ) originals[restoreIndex] as CopyableBase ) != null ) {
object updated = values[restoreIndex];
this.StoreToTarget ( target,ValueConverter.FromObject ( updated,null ) ) ;
}
}
}
Type returnType = nested.ResolveTypeToken ( nested.buy.GetLength ( ),true ) ;
// Void calls push nothing, which keeps the stack balanced.
if ( returnType != TrustAnchor.voidType ) {
this.PushResult ( ValueConverter.FromObject ( result,returnType ) ) ;
}
}
private void ExecuteLoadMethod ( ValueBase operand ) {
ShortValue token = ( ShortValue ) ( object ) operand;
MethodBase method = this.GetMethodBase ( token.GetValue ( ) );
System.Type declaringType = method.DeclaringType;
System.Type instanceType = this.PopStack ( ).ToObject ( ).GetType ( );
System.Reflection.ParameterInfo[] parameters = method.GetParameters ( );
System.Type[] parameterTypes = new System.Type[parameters.Length];
int index;
for ( index = 0; index < parameters.Length; index++ ) {
parameterTypes[index] = parameters[index].ParameterType;
}
System.Type currentType;
System.Reflection.MethodBase resolved = null;
// Walks from the runtime type of the receiver toward the declaring type and takes the first
// exact-signature override whose base definition is this method. If none is found, the method
// itself is used.
for ( currentType = instanceType; currentType != null && currentType != declaringType; currentType = currentType.BaseType ) {
System.Reflection.MethodInfo candidate = currentType.GetMethod ( method.Name,BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.ExactBinding,null,CallingConventions.Any,parameterTypes,null );
if ( candidate != null && candidate.GetBaseDefinition ( ) == method ) {
resolved = candidate;
break;
}
}
if ( resolved == null ) {
resolved = method;
}
MethodHandleValue handle = new MethodHandleValue ( ) ;
handle.Method ( resolved ) ;
this.PushResult ( handle ) ;
}
private void ExecuteLoadInt64 ( ValueBase operand ) {
this.ProcessPendingFrames ( ) ;
}
/// <summary>
/// Constructors always yield a new instance via Activator, including non-public ones. The target is
/// ignored for them.
/// </summary>
private object InvokeMethod (MethodBase method,object target,object[] arguments ) {
return method.IsConstructor ? System.Activator.CreateInstance ( method.DeclaringType,BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,null,arguments,null ) : method.Invoke ( target,arguments );
}
private void ExecuteReturn ( ValueBase operand ) {
this.ConvertToByte ( true ) ;
}
private void ExecuteShift ( ValueBase operand ) {
ValueBase right = this.PopStack ( );
ValueBase left = this.PopStack ( );
this.PushResult ( this.SubtractValues ( left,right,true,false ) ) ;
}
private void ExecuteConvertToDouble ( ValueBase operand ) {
ValueBase value = this.PopStack ( );
double converted;
int kind = value.GetKind ( );
switch ( kind ) {
case 17 :
converted = ( ( ShortValue ) ( object ) value ).GetValue ( );
break;
case 23 :
converted = ( ( Int64Variant ) ( object ) value ).Value ( );
break;
case 16 :
converted = System.Convert.ToUInt64 ( ( ( EnumValue ) ( object ) value ).GetEnum ( ) );
break;
case 1 :
converted = ( ( NumericValue ) ( object ) value ).GetValue ( );
break;
default :
throw new InvalidOperationException ( ) ;
}
NumericValue result = new NumericValue ( );
result.SetValue ( converted ) ;
this.PushResult ( result ) ;
}
private void ExecuteAddFloat ( ValueBase operand ) {
this.StoreToField ( ) ;
}
private void ExecuteLoadMethodValue ( ValueBase operand ) {
ShortValue token = ( ShortValue ) ( object ) operand;
MethodBase method = this.GetMethodBase ( token.GetValue ( ) );
MethodHandleValue handle = new MethodHandleValue ( ) ;
handle.Method ( method ) ;
this.PushResult ( handle ) ;
}
/// <summary>
/// Kind 17 is int32, 23 is int64, 16 is enum and 1 is double. The result is 64-bit when either side
/// is int64 or an enum with a long or ulong underlying type. Otherwise it is 32-bit. For example, 1
/// | an enum of underlying type long gives an Int64Variant. Unhandled pairs throw.
/// </summary>
private ValueBase BitwiseOr (ValueBase left,ValueBase right ) {
if ( left.GetKind ( ) == 17 ) {
if ( right.GetKind ( ) == 17 ) {
int leftInt = ( ( ShortValue ) ( object ) left ).GetValue ( );
int rightInt = ( ( ShortValue ) ( object ) right ).GetValue ( );
ShortValue intResult = new ShortValue ( );
intResult.SetValue ( leftInt | rightInt ) ;
return intResult;
}
if ( right.GetKind ( ) == 16 ) {
int leftValue = ( ( ShortValue ) ( object ) left ).GetValue ( );
System.Type underlying = Enum.GetUnderlyingType ( right.ToObject ( ).GetType ( ) );
if ( underlying == typeof ( long ) || underlying == typeof ( ulong ) ) {
long enumValue = Convert.ToInt64 ( right.ToObject ( ) );
Int64Variant longResult = new Int64Variant ( );
longResult.Value ( leftValue | enumValue ) ;
return longResult;
}
int enumInt = Convert.ToInt32 ( right.ToObject ( ) );
ShortValue enumIntResult = new ShortValue ( );
enumIntResult.SetValue ( leftValue | enumInt ) ;
return enumIntResult;
}
}
if ( left.GetKind ( ) == 23 ) {
if ( right.GetKind ( ) == 23 ) {
long leftLong = ( ( Int64Variant ) ( object ) left ).Value ( );
long rightLong = ( ( Int64Variant ) ( object ) right ).Value ( );
Int64Variant longResult = new Int64Variant ( );
longResult.Value ( leftLong | rightLong ) ;
return longResult;
}
if ( right.GetKind ( ) == 16 ) {
long leftLong = ( ( Int64Variant ) ( object ) left ).Value ( );
long enumLong = Convert.ToInt64 ( right.ToObject ( ) );
Int64Variant enumResult = new Int64Variant ( );
enumResult.Value ( leftLong | enumLong ) ;
return enumResult;
}
}
if ( left.GetKind ( ) == 16 ) {
if ( right.GetKind ( ) == 17 ) {
int rightValue = ( ( ShortValue ) ( object ) right ).GetValue ( );
System.Type underlying = Enum.GetUnderlyingType ( left.ToObject ( ).GetType ( ) );
if ( underlying == typeof ( long ) || underlying == typeof ( ulong ) ) {
long enumValue = Convert.ToInt64 ( left.ToObject ( ) );
Int64Variant longResult = new Int64Variant ( );
longResult.Value ( enumValue | rightValue ) ;
return longResult;
}
int enumInt = Convert.ToInt32 ( left.ToObject ( ) );
ShortValue intResult = new ShortValue ( );
intResult.SetValue ( enumInt | rightValue ) ;
return intResult;
}
if ( right.GetKind ( ) == 23 ) {
long enumLong = Convert.ToInt64 ( left.ToObject ( ) );
long rightLong = ( ( Int64Variant ) ( object ) right ).Value ( );
Int64Variant longResult = new Int64Variant ( );
longResult.Value ( enumLong | rightLong ) ;
return longResult;
}
if ( right.GetKind ( ) == 16 ) {
System.Type leftUnderlying = Enum.GetUnderlyingType ( left.ToObject ( ).GetType ( ) );
System.Type rightUnderlying = Enum.GetUnderlyingType ( right.ToObject ( ).GetType ( ) );
if ( leftUnderlying == typeof ( long ) || leftUnderlying == typeof ( ulong ) || rightUnderlying == typeof ( long ) || rightUnderlying == typeof ( ulong ) ) {
long leftLong = Convert.ToInt64 ( left.ToObject ( ) );
long rightLong = Convert.ToInt64 ( right.ToObject ( ) );
Int64Variant longResult = new Int64Variant ( );
longResult.Value ( leftLong | rightLong ) ;
return longResult;
}
int leftInt = Convert.ToInt32 ( left.ToObject ( ) );
int rightInt = Convert.ToInt32 ( right.ToObject ( ) );
ShortValue intResult = new ShortValue ( );
intResult.SetValue ( leftInt | rightInt ) ;
return intResult;
}
}
throw new InvalidOperationException ( ) ;
}
/// <summary>
/// Handles only one helper method, identified by name, two arguments and exact signature text.
/// Returning false tells the caller to invoke normally.
/// </summary>
private bool TryInvokeIntrinsic (MethodBase method,object target,ValueBase[] stackValues,object[] arguments,bool isVirtual,ref object result ) {
Type declaringType = method.DeclaringType;
if ( declaringType == null ) {
return false;
}
if ( declaringType == TrustAnchor.helperType && method.Name == ResourceStrings.GetString ( -1934658213 ) && arguments.Length == 2 ) {
string signature = method.ToString ( );
if ( signature == ResourceStrings.GetString ( -1934658227 ) ) {
ArrayInitializer.InitializeArrayFromField ( ( Array ) arguments[0],( RuntimeFieldHandle ) arguments[1] ) ;
return true;
}
}
return false;
}
private static bool IsLessThan (ValueBase left,ValueBase right ) {
bool isLess = false;
int kind = left.GetKind ( );
switch ( kind ) {
case 17 :
{
if ( right.GetKind ( ) == 16 ) {
ShortValue converted = new ShortValue ( );
converted.SetValue ( Convert.ToInt32 ( ( ( EnumValue ) ( object ) right ).GetEnum ( ) ) ) ;
return TrustAnchor.IsLessThan ( left,converted ) ;
}
// Int32 and Int64 operands compare as unsigned. For example, -1 as int32 is 4294967295 and is not
// less than 1.
isLess = ( uint ) ( ( ShortValue ) ( object ) left ).GetValue ( ) < ( uint ) ( ( ShortValue ) ( object ) right ).GetValue ( );
break;
}
case 23 :
{
if ( right.GetKind ( ) == 16 ) {
Int64Variant converted = new Int64Variant ( );
converted.Value ( Convert.ToInt64 ( ( ( EnumValue ) ( object ) right ).GetEnum ( ) ) ) ;
return TrustAnchor.IsLessThan ( left,converted ) ;
}
if ( right.GetKind ( ) == 17 ) {
Int64Variant widened = new Int64Variant ( );
// The int32 side is sign-extended before the unsigned compare, so -1 becomes ulong.MaxValue.
widened.Value ( ( long ) ( ( ShortValue ) ( object ) right ).GetValue ( ) ) ;
return TrustAnchor.IsLessThan ( left,widened ) ;
}
isLess = ( ulong ) ( ( Int64Variant ) ( object ) left ).Value ( ) < ( ulong ) ( ( Int64Variant ) ( object ) right ).Value ( );
break;
}
case 16 :
{
Int64Variant converted = new Int64Variant ( );
converted.Value ( Convert.ToInt64 ( ( ( EnumValue ) ( object ) left ).GetEnum ( ) ) ) ;
return TrustAnchor.IsLessThan ( converted,right ) ;
}
case 1 :
{
double leftValue = ( ( NumericValue ) ( object ) left ).GetValue ( );
double rightValue = ( ( NumericValue ) ( object ) right ).GetValue ( );
// NaN on either side counts as less, which is the unordered comparison.
isLess = leftValue < rightValue || double.IsNaN ( leftValue ) || double.IsNaN ( rightValue );
break;
}
}
// Kinds other than 17, 23, 16 and 1 yield false instead of throwing.
return isLess;
}
private void ExecuteSByteType ( ValueBase operand ) {
this.PushArrayElementOfType ( typeof ( sbyte ) ) ;
}
private void ExecuteCheckedCall ( ValueBase operand ) {
this.ConvertToSByte ( true ) ;
}
/// <summary>
/// The stream is kept so nested calls made through InvokeCall run against the same stream.
/// </summary>
public object Execute (Stream stream,string name,object[] arguments,System.Type[] typeArguments,System.Type[] methodArguments,object[] context ) {
this.assemblyStream = stream;
this.WriteStreamAt ( stream,name ) ;
return this.Invoke ( arguments,typeArguments,methodArguments,context ) ;
}
/// <summary>
/// A pending jump is applied before each step. The loop stops when halted, or when the position
/// reaches the stream end with no jump pending.
/// </summary>
private void RunLoop () {
long end = this.context.GetBaseStream ( ).Length;
while ( !this.halted ) {
if ( this.pendingOffset.HasValue ) {
this.context.GetBaseStream ( ).Position = ( long ) this.pendingOffset.Value ;
this.pendingOffset = default ( uint? );
}
this.TryExecuteBody ( ) ;
if ( this.context.GetBaseStream ( ).Position < end || this.pendingOffset.HasValue ) {
continue;
}
break;
}
}
private void ExecuteMultiplyChecked ( ValueBase operand ) {
ValueBase right = this.PopStack ( );
ValueBase left = this.PopStack ( );
this.PushResult ( this.Multiply ( left,right,true,true ) ) ;
}
private void ExecutePushConstant8 ( ValueBase operand ) {
ShortValue constant = new ShortValue ( );
constant.SetValue ( 8 ) ;
this.PushResult ( constant ) ;
}
private void ExecuteByteType ( ValueBase operand ) {
this.ConvertValueTo ( typeof ( byte ) ) ;
}
/// <summary>
/// A zero divisor throws DivideByZeroException on both paths. The unsigned path reinterprets both
/// operands as ulong first.
/// </summary>
private static ValueBase Remainder (ValueBase left,ValueBase right,bool isUnsigned ) {
if ( !isUnsigned ) {
long leftValue = ( ( Int64Variant ) ( object ) left ).Value ( );
long rightValue = ( ( Int64Variant ) ( object ) right ).Value ( );
Int64Variant signedResult = new Int64Variant ( );
signedResult.Value ( leftValue % rightValue ) ;
return signedResult;
}
ulong leftUnsigned = ( ulong ) ( ( Int64Variant ) ( object ) left ).Value ( );
ulong rightUnsigned = ( ulong ) ( ( Int64Variant ) ( object ) right ).Value ( );
Int64Variant unsignedResult = new Int64Variant ( );
unsignedResult.Value ( ( long ) ( leftUnsigned % rightUnsigned ) ) ;
return unsignedResult;
}
private void ExecuteBranchIfLess ( ValueBase operand ) {
ValueBase right = this.PopStack ( );
// The jump is taken only when the comparison is false. A true result falls through.
if ( TrustAnchor.IsLessThan ( this.PopStack ( ),right ) ) {
return ;
}
uint target = ( ( ByteValue ) ( object ) operand ).GetValue ( );
this.SetPendingCode ( target ) ;
}
private void SortHandlers (){
// The comparison delegate is created on first use and reused from the static cache afterwards.
TrustAnchor.SortWithComparison ( this.exceptionClauses,TrustAnchor.ComparerCache.sortComparison ?? ( TrustAnchor.ComparerCache.sortComparison = new Comparison < ExceptionHandler > (  TrustAnchor.ComparerCache.instance.CompareHandlers ) ) ) ;
}
/// <summary>
/// Int32 by int32 stays 32-bit. Mixed widths widen to 64-bit via MultiplyValues. Enums are first
/// reduced to int32 or int64 by their underlying type.
/// </summary>
private ValueBase Multiply (ValueBase left,ValueBase right,bool isChecked,bool isUnsigned ) {
if ( left.GetKind ( ) == 17 ) {
if ( right.GetKind ( ) == 17 ) {
int product;
if ( !isUnsigned ) {
int leftValue = ( ( ShortValue ) ( object ) left ).GetValue ( );
int rightValue = ( ( ShortValue ) ( object ) right ).GetValue ( );
if ( isChecked ) {
// Checked multiply throws OverflowException. For example, 65536 * 65536 exceeds int.MaxValue.
product = checked ( leftValue * rightValue );
}
else {
product = leftValue * rightValue;
}
ShortValue signedResult = new ShortValue ( );
signedResult.SetValue ( product ) ;
return signedResult;
}
uint leftUnsigned = ( uint ) ( ( ShortValue ) ( object ) left ).GetValue ( );
uint rightUnsigned = ( uint ) ( ( ShortValue ) ( object ) right ).GetValue ( );
uint unsignedProduct;
if ( isChecked ) {
// The unsigned product is stored back as int32 bits. Checked mode throws when it exceeds
// uint.MaxValue.
unsignedProduct = checked ( leftUnsigned * rightUnsigned );
}
else {
unsignedProduct = leftUnsigned * rightUnsigned;
}
ShortValue unsignedResult = new ShortValue ( );
unsignedResult.SetValue ( ( int ) unsignedProduct ) ;
return unsignedResult;
}
if ( right.GetKind ( ) == 23 ) {
Int64Variant widened = new Int64Variant ( );
widened.Value ( ( long ) ( ( ShortValue ) ( object ) left ).GetValue ( ) ) ;
return this.MultiplyValues ( widened,right,isChecked,isUnsigned ) ;
}
if ( right.GetKind ( ) == 16 ) {
System.Type underlying = Enum.GetUnderlyingType ( right.ToObject ( ).GetType ( ) );
if ( underlying == typeof ( long ) || underlying == typeof ( ulong ) ) {
Int64Variant widenedLeft = new Int64Variant ( );
widenedLeft.Value ( ( long ) ( ( ShortValue ) ( object ) left ).GetValue ( ) ) ;
Int64Variant enumLong = new Int64Variant ( );
enumLong.Value ( Convert.ToInt64 ( right.ToObject ( ) ) ) ;
return this.MultiplyValues ( widenedLeft,enumLong,isChecked,isUnsigned ) ;
}
ValueBase intLeft = left;
ShortValue enumInt = new ShortValue ( );
enumInt.SetValue ( Convert.ToInt32 ( right.ToObject ( ) ) ) ;
return this.Multiply ( intLeft,enumInt,isChecked,isUnsigned ) ;
}
}
if ( left.GetKind ( ) == 23 ) {
if ( right.GetKind ( ) == 23 ) {
return this.MultiplyValues ( left,right,isChecked,isUnsigned ) ;
}
if ( right.GetKind ( ) == 17 ) {
ValueBase longLeft = left;
Int64Variant widenedRight = new Int64Variant ( );
widenedRight.Value ( ( long ) ( ( ShortValue ) ( object ) right ).GetValue ( ) ) ;
return this.MultiplyValues ( longLeft,widenedRight,isChecked,isUnsigned ) ;
}
if ( right.GetKind ( ) == 16 ) {
System.Type underlying = Enum.GetUnderlyingType ( right.ToObject ( ).GetType ( ) );
if ( underlying == typeof ( long ) || underlying == typeof ( ulong ) ) {
ValueBase longLeft = left;
Int64Variant enumLong = new Int64Variant ( );
enumLong.Value ( Convert.ToInt64 ( right.ToObject ( ) ) ) ;
return this.MultiplyValues ( longLeft,enumLong,isChecked,isUnsigned ) ;
}
ValueBase otherLeft = left;
ShortValue enumInt = new ShortValue ( );
enumInt.SetValue ( Convert.ToInt32 ( right.ToObject ( ) ) ) ;
return this.MultiplyValues ( otherLeft,enumInt,isChecked,isUnsigned ) ;
}
}
if ( left.GetKind ( ) == 1 && right.GetKind ( ) == 1 ) {
NumericValue doubleResult = new NumericValue ( );
doubleResult.SetValue ( ( ( NumericValue ) ( object ) left ).GetValue ( ) * ( ( NumericValue ) ( object ) right ).GetValue ( ) ) ;
return doubleResult;
}
if ( left.GetKind ( ) == 16 ) {
System.Type underlying = Enum.GetUnderlyingType ( left.ToObject ( ).GetType ( ) );
if ( underlying == typeof ( long ) || underlying == typeof ( ulong ) ) {
Int64Variant enumLong = new Int64Variant ( );
enumLong.Value ( Convert.ToInt64 ( left.ToObject ( ) ) ) ;
return this.Multiply ( enumLong,right,isChecked,isUnsigned ) ;
}
ShortValue enumInt = new ShortValue ( );
enumInt.SetValue ( Convert.ToInt32 ( left.ToObject ( ) ) ) ;
return this.Multiply ( enumInt,right,isChecked,isUnsigned ) ;
}
throw new InvalidOperationException ( ) ;
}
private void ExecuteDivide (ValueBase operand ) {
ValueBase right = this.PopStack ( );
ValueBase left = this.PopStack ( );
this.PushResult ( this.AddValues ( left,right,false,false ) ) ;
}
/// <summary>
/// Only one recovery is attempted. An exception escaping the second RunLoop propagates to the
/// caller. The code 0 is ignored because an exception is present.
/// </summary>
private void RunWithErrorRecovery () {
try {
this.RunLoop ( ) ;
}
catch ( Exception exception ) {
this.UnwindToHandler ( exception,0u ) ;
this.RunLoop ( ) ;
}
}
private void ExecuteCheckedLessThan ( ValueBase operand ) {
this.ConvertToInt32 ( true ) ;
}
private void ExecuteCallVirtual ( ValueBase operand ) {
ShortValue token = ( ShortValue ) ( object ) operand;
MethodBase method = this.GetMethodBase ( token.GetValue ( ) );
// The constraint replaces the method only when a same-named instance method with identical
// parameter types exists. Either way, it is cleared after this call.
if ( this.constrainedType != null ) {
System.Reflection.ParameterInfo[] parameters = method.GetParameters ( );
System.Type[] parameterTypes = new System.Type[parameters.Length];
int index = 0;
foreach ( System.Reflection.ParameterInfo parameter in parameters ) {
parameterTypes[index++] = parameter.ParameterType;
}
System.Reflection.MethodInfo constrainedMethod = this.constrainedType.GetMethod ( method.Name,BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetProperty | BindingFlags.SetProperty,null,parameterTypes,null );
if ( constrainedMethod != null ) {
method = constrainedMethod;
}
this.constrainedType = null;
}
this.InvokeMethod ( method,true ) ;
}
private void ExecuteSByteStore ( ValueBase operand ) {
this.ConvertValueTo ( typeof ( sbyte ) ) ;
}
private void ExecuteBranchIfTrue (ValueBase operand ) {
// A nonzero value queues a transfer to the current position carrying the pending exception, and
// clears the pending flag.
if ( ( ( ShortValue ) ( object ) this.PopStack ( ) ).GetValue ( ) != 0 ) {
this.bus.Push ( new TrustAnchor.ControlTransfer ( ( uint ) this.context.GetBaseStream ( ).Position,this.pendingException ) ) ;
this.hasPendingError = false;
}
this.ProcessPendingFrames ( ) ;
}
/// <summary>
/// Several kinds share one reader, for example 5 and 10 both read int32. Kind 3 yields a null
/// constant. Kind 6 is an int32 count followed by that many int32 items. Any other kind throws.
/// </summary>
private ValueBase ReadConstant (BinaryDataReader reader,int kind ) {
switch ( kind ) {
case 3 :
return null;
case 11 :
SByteVariant sbyteValue = new SByteVariant ( );
sbyteValue.SetValue ( reader.ReadSByte ( ) ) ;
return sbyteValue;
case 5 :
case 10 :
ShortValue intValue = new ShortValue ( );
intValue.SetValue ( reader.ReadInt32 ( ) ) ;
return intValue;
case 2 :
Int64Variant longValue = new Int64Variant ( );
longValue.Value ( reader.ReadInt64 ( ) ) ;
return longValue;
case 1 :
case 12 :
DecimalValue byteValue = new DecimalValue ( );
byteValue.Value ( reader.ReadByte ( ) ) ;
return byteValue;
case 7 :
case 9 :
UShortVariant ushortValue = new UShortVariant ( );
ushortValue.SetUShortValue ( reader.ReadUInt16 ( ) ) ;
return ushortValue;
case 8 :
FloatValue floatValue = new FloatValue ( );
floatValue.Value ( reader.ReadSingle2 ( ) ) ;
return floatValue;
case 0 :
NumericValue doubleValue = new NumericValue ( );
doubleValue.SetValue ( reader.ReadDouble2 ( ) ) ;
return doubleValue;
case 4 :
ByteValue uintValue = new ByteValue ( );
uintValue.SetValue ( reader.ReadUInt32 ( ) ) ;
return uintValue;
case 6 :
{
int length = reader.ReadInt32 ( );
ShortValue[] items = new ShortValue[length];
for ( int index = 0; index < length; index++ ) {
ShortValue[] target = items;
int position = index;
ShortValue item = new ShortValue ( );
item.SetValue ( reader.ReadInt32 ( ) ) ;
target[position] = item;
}
ArrayValue arrayValue = new ArrayValue ( );
arrayValue.SetArray ( ( Array ) items ) ;
return arrayValue;
}
default :
throw new Exception ( ResourceStrings.GetString ( -1934659523 ) ) ;
}
}
/// <summary>
/// Each key carries its original index. Array.Sort reorders items in step with the keys, so items
/// ends up sorted in place.
/// </summary>
public static void SortWithComparison<T> (T[] items,Comparison < T > comparison ) {
KeyValuePair < int,T >[] keys = new KeyValuePair < int,T >[items.Length];
for ( int index = 0; index < items.Length; index++ ) {
keys[index] = new KeyValuePair < int,T > ( index,items[index] ) ;
}
Array.Sort < KeyValuePair < int,T >,T > ( keys,items,new TrustAnchor.ComparisonComparer < T > ( comparison ) ) ;
}
/// <summary>
/// With isChecked set, int32 and int64 are read as unsigned, so -1 as int32 becomes 4294967295.
/// Otherwise they are sign-extended. A checked double outside the long range throws
/// OverflowException.
/// </summary>
private void PushInt64 (bool isChecked ) {
ValueBase value = this.PopStack ( );
long converted;
int kind = value.GetKind ( );
switch ( kind ) {
case 17 :
if ( isChecked ) {
converted = ( long ) ( ( uint ) ( ( ShortValue ) ( object ) value ).GetValue ( ) );
}
else {
converted = ( ( ShortValue ) ( object ) value ).GetValue ( );
}
break;
case 23 :
if ( isChecked ) {
converted = ( long ) ( ulong ) ( ( Int64Variant ) ( object ) value ).Value ( );
}
else {
converted = ( ( Int64Variant ) ( object ) value ).Value ( );
}
break;
case 16 :
if ( isChecked ) {
converted = checked ( ( long ) Convert.ToUInt64 ( ( ( EnumValue ) ( object ) value ).GetEnum ( ) ) );
}
else {
converted = ( long ) Convert.ToUInt64 ( ( ( EnumValue ) ( object ) value ).GetEnum ( ) );
}
break;
case 1 :
if ( isChecked ) {
converted = checked ( ( long ) ( ( NumericValue ) ( object ) value ).GetValue ( ) );
}
else {
converted = ( long ) ( ( NumericValue ) ( object ) value ).GetValue ( );
}
break;
default :
throw new InvalidOperationException ( ) ;
}
Int64Variant result = new Int64Variant ( );
result.Value ( converted ) ;
this.PushResult ( result ) ;
}
private void ExecuteCheckedPushInt64 (ValueBase operand ) {
this.PushInt64 ( true ) ;
}
/// <summary>
/// Integers are read as unsigned. For example, int32 -1 becomes 4294967295.0. A double operand is
/// not accepted and throws.
/// </summary>
private void ExecuteConvertToUnsignedDouble (ValueBase operand) {
ValueBase value = this.PopStack ( );
double converted;
int kind = value.GetKind ( );
switch ( kind ) {
case 17 :
converted = ( uint ) ( ( ShortValue ) ( object ) value ).GetValue ( );
break;
case 23 :
converted = ( ulong ) ( ( Int64Variant ) ( object ) value ).Value ( );
break;
case 16 :
converted = Convert.ToUInt64 ( ( ( EnumValue ) ( object ) value ).GetEnum ( ) );
break;
default :
throw new InvalidOperationException ( ) ;
}
NumericValue result = new NumericValue ( );
result.SetValue ( converted ) ;
this.PushResult ( result ) ;
}
private void ExecuteLoadValue (ValueBase operand) {
this.PushResult ( operand ) ;
}
private void ExecuteUInt16Type (ValueBase operand) {
this.ConvertValueTo ( typeof ( ushort ) ) ;
}
private void ExecuteLoadTypeFromToken (ValueBase operand) {
int token = ( ( ShortValue ) ( object ) operand ).GetValue ( );
System.Type type = this.ResolveTypeToken ( token,true );
this.ConvertValueTo ( type ) ;
}
private void ExecuteLoadReturn (ValueBase operand) {
this.StoreToField ( ) ;
}
private void ExecuteNop (ValueBase operand) {
}
private void ExecuteLoadInt32Constant (ValueBase operand) {
UShortVariant index = ( UShortVariant ) ( object ) operand;
this.SetLocal ( ( int ) index.GetUShortValue ( ) ) ;
}
/// <summary>
/// Accepts int32, IntPtr, UIntPtr or enum values as a 64-bit offset. Any other kind throws.
/// </summary>
private long ReadNativeOffset () {
ValueBase value = this.PopStack ( );
int kind = value.GetKind ( );
long offset;
switch ( kind ) {
case 17 :
offset = ( ( ShortValue ) ( object ) value ).GetValue ( );
break;
case 21 :
offset = ( ( System.IntPtr ) ( ( IntPtrVariant ) ( object ) value ).Pointer ( ) ).ToInt64 ( );
break;
case 9 :
offset = ( long ) ( ( System.UIntPtr ) ( ( UIntPtrValue ) ( object ) value ).Value ( ) ).ToUInt64 ( );
break;
case 16 :
offset = Convert.ToInt64 ( ( ( EnumValue ) ( object ) value ).GetEnum ( ) );
break;
default :
throw new Exception ( ResourceStrings.GetString ( -1934658255 ) ) ;
}
return offset;
}
}
