/*
 * Packs arrays of 2^logN small integers into bit streams, most significant bit first, and reads
 * them back. There are three layouts: 14-bit unsigned values below 12289; fixed-width
 * two's-complement signed values of a given bit count, for short or sbyte arrays; and a
 * variable-length form made of a sign bit, seven low magnitude bits and a unary-coded high part.
 * Each method returns the bytes written or consumed, or 0 for an out-of-range value, a short
 * buffer or nonzero padding. When output is null, a packer returns only the length it needs. Each
 * pack and unpack pair shares one layout, so a change to one side must be made to the other.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells{
internal sealed class CoefficientCodec {
/// <summary>
/// These are eleven-entry width tables with index 0 set to zero; the methods below take their width
/// from the bits argument instead.
/// </summary>
internal byte[] SmallPolyBits=new byte[]{0,8,8,8,8,8,7,7,6,6,5};
internal byte[] LargePolyBits=new byte[]{0,8,8,8,8,8,8,8,8,8,8};
internal byte[] SignatureBits=new byte[]{0,10,11,11,12,12,12,12,12,12,12};
internal CoefficientCodec (){}
internal int PackUnsigned14(byte[]output,int offset,int maxLength,ushort[]values,int valueOffset,uint logN){
int index,bitCount;
uint acc;
int count=1<<(int)(logN);
index=0;for(;index<count;index++){if (values[valueOffset+index]>=12289){return 0;}}
// The length is count*14 bits rounded up to whole bytes. With logN 0 this gives 2 bytes, and the
// second byte holds the value's low 6 bits moved to the top, followed by 2 zero padding bits.
int length=(count*14+7)>>3;if (output==null){return length;}if (length>maxLength){return 0;}
int pos=offset;
acc=0;bitCount=0;index=0;for(;index<count;index++){
acc=(acc<<14)|values[valueOffset+index];
bitCount+=14;while (bitCount>=8){bitCount-=8;output[pos++]=(byte)(acc>>bitCount);}}
if (bitCount>0){output[pos]=(byte)(acc<<(8-bitCount));}
return length;}
internal int UnpackUnsigned14(ushort[]values,int valueOffset,uint logN,byte[]input,int inputOffset,int maxLength){
int bitCount;
uint acc;
int index;
int count=1<<(int)(logN);
int length=(count*14+7)>>3;if (length>maxLength){return 0;}
int pos=inputOffset;
acc=0;bitCount=0;index=0;while (index<count){acc=(acc<<8)|input[pos++];bitCount+=8;
if (bitCount>=14){bitCount-=14;uint value=(acc>>bitCount)&16383;
if (value>=12289){return 0;}values[valueOffset+index]=(ushort)value;index++;}}
// Padding bits left after the last value must be zero, so a stream with stray trailing bits is
// rejected.
if ((acc&((1<<bitCount)-1))!=0){return 0;}
return length;}
internal int PackSigned(byte[]output,int offset,int maxLength,short[]values,int valueOffset,uint logN,uint bits){
int index;
uint accBits;
int pos;
uint acc;
int count=1<<(int)(logN);
int length;
// Only values from -(2^(bits-1)-1) to 2^(bits-1)-1 are accepted. With bits 6 the range is -31..31,
// and -1 is written as its low six bits, 63.
int maxValue=(1<<(int)(bits-1))-1;
int minValue=-maxValue;
index=0;for(;index<count;index++){if (values[valueOffset+index]<minValue||values[valueOffset+index]>maxValue){return 0;}}
length=(int)(count*bits+7)>>3;if (output==null){return length;}if (length>maxLength){return 0;}
pos=offset;
acc=0;
accBits=0;
uint mask=((uint)1<<(int)bits)-1;
index=0;for(;index<count;index++){
acc=(uint)((int)(acc<<(int)bits)| ((ushort)values[valueOffset+index]&(int)mask));
accBits+=bits;while (accBits>=8){accBits-= 8;
output[pos++]=(byte)(acc>>(int)accBits);}}
if (accBits>0){output[pos++]=(byte)(acc<<(8-(int)accBits));}
return length;}
internal int UnpackSigned(short[]values,int valueOffset,uint logN,uint bits,byte[]input,int inputOffset,int maxLength){
uint value,accBits;
int index;
uint acc,signBit;
int count=1<<(int)(logN);
int length=(int)(count*bits+7)>>3;
if (length>maxLength){return 0;}
int pos=inputOffset;
index=0;
acc=0;
accBits=0;
uint mask=((uint)1<<(int)bits)-1;
signBit=(uint)((int)1<<(int)bits-1);
while (index<count){
acc=(acc<<8)|input[pos++];
accBits+=8;
for (;accBits>=bits&&index<count;index++){
accBits-=bits;
value=(acc>>(int)accBits)&mask;
// Sign extension: with bits 6, a raw 63 has bit 32 set, so OR-ing in -32 gives -1. A raw 32
// extends to -32, a value the packer never writes, and it is rejected.
value|=(uint)(-(int)(value&signBit));
value|=(uint)(-(int)(value&signBit));
if (value==(uint)(-(int)signBit)){return 0;}
value|=(uint)(-(int)(value&signBit));
values[valueOffset+index]=(short)value;}}
if ((acc&((1<<(int)accBits)-1))!=0){return 0;}
return length;}
internal int PackSignedBytes(byte[]output,int offset,int maxLength,sbyte[]values,int valueOffset,uint logN,uint bits){
int index;
uint accBits;
int pos;
uint acc;
int count=1<<(int)(logN);
int length;
int maxValue=(1<<(int)bits-1)-1;
int minValue=-maxValue;
index=0;for(;index<count;index++){if (values[valueOffset+index]<minValue||values[valueOffset+index]>maxValue){return 0;}}
length=(int)(count*bits+7)>>3;if (output==null){return length;}if (length>maxLength){return 0;}
pos=offset;
acc=0;
accBits=0;
uint mask=((uint)1<<(int)bits)-1;
index=0;for(;index<count;index++){
acc=(uint)((int)(acc<<(int)bits)| ((byte)values[valueOffset+index]&(int)mask));
accBits+=bits;while (accBits>=8){accBits-= 8;
output[pos++]=(byte)(acc>>(int)accBits);}}
if (accBits>0){output[pos++]=(byte)(acc<<(8-(int)accBits));}
return length;}
internal int UnpackSignedBytes(sbyte[]values,int valueOffset,uint logN,uint bits,byte[]input,int inputOffset,int maxLength){
uint accBits;
int index;
uint value,acc;
int count=1<<(int)(logN);
int length=(int)(count*bits+7)>>3;
if (length>maxLength){return 0;}
int pos=inputOffset;
index=0;
acc=0;accBits=0;
uint signBit;
uint mask=((uint)1<<(int)bits)-1;
signBit=(uint)((int)1<<(int)bits-1);
while (index<count){
acc=(acc<<8)|input[pos++];
accBits+=8;
for (;accBits>=bits&&index<count;index++){
accBits-=bits;
value=(acc>>(int)accBits)&mask;
// The same sign extension as for shorts, applied to bits-wide fields stored as sbyte.
value|=(uint)(-(int)(value&signBit));
if (value==(uint)(-(int)signBit)){return 0;}
values[valueOffset+index]=(sbyte)value;}}
if ((acc&((1<<(int)accBits)-1))!=0){return 0;}
return length;}
internal int PackMagnitudeRuns(byte[]output,int offset,int maxLength,short[]values,int valueOffset,uint logN){
uint acc;
int index;
uint accBits;
int length;
uint high;
int magnitude;
int count=1<<(int)(logN);
int pos=offset;
index=0;for(;index<count;index++){if (values[valueOffset+index]< (-2047)||values[valueOffset+index]>2047){return 0;}}
acc=0;
accBits=0;
length=0;
index=0;for (;index<count;index++){
// Each value is written as a sign bit, the low 7 bits of its magnitude, then magnitude>>7 zero
// bits closed by a 1. For -300 that is sign 1, low bits 44, then two zeros and a 1, 11 bits in
// all. The ±2047 limit keeps each value to at most 24 bits.
acc<<=1;
magnitude=values[valueOffset+index];if (magnitude<0){magnitude=-magnitude;acc|=1;}
high=(uint)magnitude;
acc<<=7;acc|=high&127;
high>>= 7;
accBits+=8;
acc<<=(int)high+1;acc|=1;
accBits+=high+1;
while (accBits>=8){accBits-=8;
// With null output, bytes are only counted; otherwise, reaching maxLength fails the whole call.
if (output!=null){if (length>=maxLength){return 0;}
output[pos+length]=(byte)(acc>>(int)accBits);}
length++;}}
if (accBits>0){
if (output!=null){if (length>=maxLength){return 0;}
output[pos+length]=(byte)(acc<<(8-(int)accBits));}
length++;}
return length;}
internal int UnpackMagnitudeRuns(short[]values,int valueOffset,uint logN,byte[]input,int inputOffset,int maxLength){
int length;
uint acc,accBits,magnitude;
int index,pos;
uint sign;
int count=1<<(int)(logN);
pos=inputOffset;
acc=0;
accBits=0;
length=0;
for (index=0;index<count;index++){
if (length>=maxLength){return 0;}
acc=(acc<<8)|input[pos+length];
length++;
// head takes the top 8 unread bits, the sign and the low 7 bits. The loop below then adds 128 for
// each 0 bit until it meets a 1, fetching another byte whenever the buffered bits run out.
uint head=acc>>(int)accBits;
sign=head&128;
magnitude=head&127;
while (true){
if (accBits==0){
if (length>=maxLength){return 0;}
acc=(acc<<8)|input[pos+length];
length++;
accBits=8;}
accBits--;
if (((acc>>(int)accBits)&1)!=0){
break;}else {magnitude+=128;
if (magnitude>2047){return 0;}}}
// A negative zero is rejected, because the packer sets the sign bit only for negative values.
if (sign!=0&&magnitude==0){return 0;}
values[valueOffset+index]=(short)(sign!=0?((uint)(-(int)magnitude)):magnitude);}
if ((acc&((1<<(int)accBits)-1))!=0){return 0;}
return length;}
}}
