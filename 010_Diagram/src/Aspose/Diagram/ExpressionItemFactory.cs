/*
 * Turns encoded formula bytes into ExpressionItem objects. The constructor fills a Hashtable that
 * maps each one-byte code to a ConstructInvoker naming one of the Create methods below.
 * CreateExpressionItem reads the byte at the given offset, looks it up and invokes that method
 * with the same buffer and offset. Most Create methods just construct an item that parses its own
 * data from the buffer, while others inspect further bytes to choose between item types or return
 * null when the pattern does not match. Field and object references are checked against the
 * fields, simple-objects and complex-objects factories, which share a Context supplied through
 * SetContext, and function codes are handed to a FunctionsFactory built once in the constructor.
 */
using System;
using System.Collections;

namespace Aspose.Diagram
{
    /// <summary>
    /// Dispatcher from the leading code byte of an encoded token to the Create method that builds
    /// the matching ExpressionItem; unknown codes give null rather than an exception.
    /// </summary>
    class ExpressionItemFactory
    {
        /// <summary>
        /// Used both to validate object types before an object reference item is built and as the
        /// factory those items keep for later lookups.
        /// </summary>
        private ComplexObjectsFactory m_ComplexObjectsFactory;
        /// <summary>
        /// Chosen instead of the complex factory only in CreateObjectFieldRef3, when the byte at
        /// offset + 15 equals 1.
        /// </summary>
        private SimpleObjectsFactory m_SimpleObjectsFactory;
        /// <summary>
        /// Validates field numbers in CreateField and CreateShapeField and is passed into the
        /// resulting Field, ShapeField or ShapeFieldRef items.
        /// </summary>
        private FieldsFactory m_fieldsFactory;
        /// <summary>
        /// Built once in the constructor and receives both optional-argument codes and function
        /// codes; SetContext does not pass it a context.
        /// </summary>
        private FunctionsFactory m_functionsFactory;
        /// <summary>
        /// Keys are token code bytes (0 to 255) and values are one-element ConstructInvoker arrays;
        /// only element 0 is ever invoked, so a second entry in an array would have no effect.
        /// </summary>
        private Hashtable m_Hashtable = new Hashtable();

        /// <summary>
        /// Every key must be added only once, because Hashtable.Add throws ArgumentException on a
        /// duplicate key and construction would fail. Several codes share a method, for example 65
        /// and 73 both go to CreateD, and 162 and 163 both go to CreateEmpty.
        /// </summary>
        public ExpressionItemFactory(int version)
        {
            m_ComplexObjectsFactory = new ComplexObjectsFactory();
            m_SimpleObjectsFactory = new SimpleObjectsFactory();
            m_fieldsFactory = new FieldsFactory();
            // The version argument is used only here, to pick the functions factory; the remaining
            // three factories are built without it.
            m_functionsFactory = CreateFunctionFactory(version);

            // Codes that produce field and object references. The target methods read extra bytes
            // after the code, so the buffer must hold the whole token past offset.
            m_Hashtable.Add(98, new ConstructInvoker[] { new ConstructInvoker(this, "CreateObjectFieldRef2") });
            m_Hashtable.Add(32, new ConstructInvoker[] { new ConstructInvoker(this, "CreateObjectFieldRef3") });
            m_Hashtable.Add(96, new ConstructInvoker[] { new ConstructInvoker(this, "CreateShapeField") });
            m_Hashtable.Add(105, new ConstructInvoker[] { new ConstructInvoker(this, "CreateObjectFieldRef") });
            m_Hashtable.Add(229, new ConstructInvoker[] { new ConstructInvoker(this, "CreateField") });

            // Codes whose items take their value from the bytes following the code; the same
            // Create method can appear under more than one code.
            m_Hashtable.Add(41, new ConstructInvoker[] { new ConstructInvoker(this, "CreateM") });
            m_Hashtable.Add(54, new ConstructInvoker[] { new ConstructInvoker(this, "CreateHA") });
            m_Hashtable.Add(52, new ConstructInvoker[] { new ConstructInvoker(this, "CreateFT") });
            m_Hashtable.Add(69, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEM") });
            m_Hashtable.Add(53, new ConstructInvoker[] { new ConstructInvoker(this, "CreateIN") });
            m_Hashtable.Add(50, new ConstructInvoker[] { new ConstructInvoker(this, "CreateMM") });
            m_Hashtable.Add(67, new ConstructInvoker[] { new ConstructInvoker(this, "CreateC") });
            m_Hashtable.Add(70, new ConstructInvoker[] { new ConstructInvoker(this, "CreateF_I") });
            m_Hashtable.Add(65, new ConstructInvoker[] { new ConstructInvoker(this, "CreateD") });
            m_Hashtable.Add(73, new ConstructInvoker[] { new ConstructInvoker(this, "CreateD") });
            m_Hashtable.Add(66, new ConstructInvoker[] { new ConstructInvoker(this, "CreateCM") });
            m_Hashtable.Add(37, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePT") });
            m_Hashtable.Add(72, new ConstructInvoker[] { new ConstructInvoker(this, "CreateC_D") });
            m_Hashtable.Add(71, new ConstructInvoker[] { new ConstructInvoker(this, "CreateAD") });
            m_Hashtable.Add(68, new ConstructInvoker[] { new ConstructInvoker(this, "CreateER") });
            m_Hashtable.Add(74, new ConstructInvoker[] { new ConstructInvoker(this, "CreateER") });
            m_Hashtable.Add(76, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEH") });
            m_Hashtable.Add(51, new ConstructInvoker[] { new ConstructInvoker(this, "CreateES") });
            m_Hashtable.Add(49, new ConstructInvoker[] { new ConstructInvoker(this, "CreateP") });
            m_Hashtable.Add(75, new ConstructInvoker[] { new ConstructInvoker(this, "CreateET") });
            m_Hashtable.Add(81, new ConstructInvoker[] { new ConstructInvoker(this, "CreateP_PT") });
            m_Hashtable.Add(82, new ConstructInvoker[] { new ConstructInvoker(this, "CreateKM") });
            m_Hashtable.Add(80, new ConstructInvoker[] { new ConstructInvoker(this, "CreateMI") });
            m_Hashtable.Add(83, new ConstructInvoker[] { new ConstructInvoker(this, "CreateNM") });
            m_Hashtable.Add(44, new ConstructInvoker[] { new ConstructInvoker(this, "CreateRAD") });
            m_Hashtable.Add(45, new ConstructInvoker[] { new ConstructInvoker(this, "CreateDEG") });
            m_Hashtable.Add(46, new ConstructInvoker[] { new ConstructInvoker(this, "CreateDA") });
            m_Hashtable.Add(47, new ConstructInvoker[] { new ConstructInvoker(this, "CreateYD") });
            m_Hashtable.Add(43, new ConstructInvoker[] { new ConstructInvoker(this, "CreateED") });
            m_Hashtable.Add(33, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEW") });
            m_Hashtable.Add(64, new ConstructInvoker[] { new ConstructInvoker(this, "CreateObjectFieldRef3") });
            m_Hashtable.Add(3, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePER") });
            m_Hashtable.Add(4, new ConstructInvoker[] { new ConstructInvoker(this, "CreateES") });
            m_Hashtable.Add(5, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEM") });
            m_Hashtable.Add(6, new ConstructInvoker[] { new ConstructInvoker(this, "CreateM") });
            m_Hashtable.Add(7, new ConstructInvoker[] { new ConstructInvoker(this, "CreateP") });
            m_Hashtable.Add(8, new ConstructInvoker[] { new ConstructInvoker(this, "CreateET") });
            m_Hashtable.Add(228, new ConstructInvoker[] { new ConstructInvoker(this, "CreateKM") });
            m_Hashtable.Add(19, new ConstructInvoker[] { new ConstructInvoker(this, "CreateMI") });
            m_Hashtable.Add(9, new ConstructInvoker[] { new ConstructInvoker(this, "CreateED") });
            m_Hashtable.Add(10, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEW") });
            m_Hashtable.Add(13, new ConstructInvoker[] { new ConstructInvoker(this, "CreateNM") });
            m_Hashtable.Add(12, new ConstructInvoker[] { new ConstructInvoker(this, "CreateAD") });
            m_Hashtable.Add(14, new ConstructInvoker[] { new ConstructInvoker(this, "CreateRAD") });
            m_Hashtable.Add(11, new ConstructInvoker[] { new ConstructInvoker(this, "CreateYD") });
            m_Hashtable.Add(97, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePT") });
            m_Hashtable.Add(129, new ConstructInvoker[] { new ConstructInvoker(this, "CreateUnit") });
            m_Hashtable.Add(123, new ConstructInvoker[] { new ConstructInvoker(this, "CreateUnit") });
            m_Hashtable.Add(128, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePT") });
            m_Hashtable.Add(122, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePT") });
            m_Hashtable.Add(162, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEmpty") });
            m_Hashtable.Add(163, new ConstructInvoker[] { new ConstructInvoker(this, "CreateEmpty") });
            // The name given here must match an instance method taking (byte[], int), because
            // CreateExpressionItem invokes the registered method with exactly those two arguments.
            m_Hashtable.Add(144, new ConstructInvoker[] { new ConstructInvoker(this, "CreateDouble") });
            m_Hashtable.Add(149, new ConstructInvoker[] { new ConstructInvoker(this, "CreateShortOperand") });
            m_Hashtable.Add(148, new ConstructInvoker[] { new ConstructInvoker(this, "CreateString") });
            m_Hashtable.Add(160, new ConstructInvoker[] { new ConstructInvoker(this, "CreateString2") });
            m_Hashtable.Add(145, new ConstructInvoker[] { new ConstructInvoker(this, "CreateOptArgs") });
            m_Hashtable.Add(161, new ConstructInvoker[] { new ConstructInvoker(this, "CreateFunc") });
            m_Hashtable.Add(146, new ConstructInvoker[] { new ConstructInvoker(this, "CreateBool") });

            // Operator and bracket codes; their Create methods build items without reading any
            // bytes beyond the code.
            m_Hashtable.Add(117, new ConstructInvoker[] { new ConstructInvoker(this, "CreateDivideOperator") });
            m_Hashtable.Add(116, new ConstructInvoker[] { new ConstructInvoker(this, "CreatePowerOperator") });
            m_Hashtable.Add(114, new ConstructInvoker[] { new ConstructInvoker(this, "CreateAmpersandOperator") });
            m_Hashtable.Add(112, new ConstructInvoker[] { new ConstructInvoker(this, "CreateBracket") });
            m_Hashtable.Add(118, new ConstructInvoker[] { new ConstructInvoker(this, "CreateMinus") });
        }

        /// <summary>
        /// The code is the single byte at content[offset], so keys above 255 can never be reached
        /// from here. The same offset, not offset + 1, is passed on, so each Create method counts
        /// its own field positions from the code byte. An offset outside the array raises
        /// IndexOutOfRangeException before any lookup happens.
        /// </summary>
        public ExpressionItem CreateExpressionItem(byte[] content, int offset)
        {
            int key = content[offset];
            return CreateExpressionItem(key, content, offset);
        }

        /// <summary>
        /// Passes one context to the fields, complex-objects and simple-objects factories so that
        /// items created afterwards through them resolve against it.
        /// </summary>
        public void SetContext(Context context)
        {
            m_fieldsFactory.SetContext(context);
            m_ComplexObjectsFactory.SetContext(context);
            m_SimpleObjectsFactory.SetContext(context);
        }

        /// <summary>
        /// Returns null for an unregistered key, so a caller walking a token stream must treat null
        /// as "not recognised". A registered key builds an args array of (content, offset) and
        /// invokes the first invoker against its Convoker object, then casts the result to
        /// ExpressionItem.
        /// </summary>
        private ExpressionItem CreateExpressionItem(int key, byte[] content, int offset)
        {
            if (m_Hashtable.ContainsKey(key))
            {
                ConstructInvoker[] ic = (ConstructInvoker[])m_Hashtable[key];
                try
                {
                    object[] args = new object[] { content, offset };
                    return (ExpressionItem)ic[0].Invoke(ic[0].Convoker, args);
                }
                catch (System.Exception e)
                {
                    throw e;
                }
            }
            else
            {
                return null;
            }

        }

        private FunctionsFactory CreateFunctionFactory(int version)
        {
            return new FunctionsFactory_14();
        }

        public ExpressionItem CreateShortOperand(byte[] content, int offset)
        {
            return new ShortOperand(content, offset);
        }

        public ExpressionItem CreateDoubleOperand(byte[] content, int offset)
        {
            return new DoubleOperand(content, offset);
        }

        public ExpressionItem CreateString(byte[] content, int offset)
        {
            return new EtStr(content, offset);
        }

        public ExpressionItem CreateString2(byte[] content, int offset)
        {
            return new EtS(content, offset);
        }

        /// <summary>
        /// Reads nothing from the buffer; codes 162 and 163 both yield a fresh EtS2 regardless of
        /// the bytes that follow.
        /// </summary>
        public ExpressionItem CreateEmpty(byte[] content, int offset)
        {
            return new EtS2();
        }

        /// <summary>
        /// The byte right after the code selects the value, for example bytes 146 then 1 give
        /// EtTrue and 146 then 0 give EtFalse. Any other value, such as 2, returns null.
        /// </summary>
        public ExpressionItem CreateBool(byte[] content, int offset)
        {
            int b = content[offset + 1];
            if (b == 1)
            {
                return new EtTrue();
            }
            else if (b == 0)
            {
                return new EtFalse();
            }
            return null;
        }

        /// <summary>
        /// The type is chosen by the byte at offset + 9, nine bytes after the code, and the whole
        /// token is handed to the chosen constructor. Only the two values tested below produce an
        /// item; any other value leaves ei null, and that null is returned.
        /// </summary>
        public ExpressionItem CreateUnit(byte[] content, int offset)
        {
            ExpressionItem ei = null;
            int b = content[offset + 9];
            if (b == 0x54)
            {
                ei = new UN_D(content, offset);
            }
            else if (b == 0x25)
            {
                ei = new UN_PT(content, offset);
            }

            return ei;
        }

        public ExpressionItem CreateC(byte[] content, int offset)
        {
            return new C(content, offset);
        }

        public ExpressionItem CreateC_D(byte[] content, int offset)
        {
            return new C_D(content, offset);
        }

        public ExpressionItem CreateCM(byte[] content, int offset)
        {
            return new CM(content, offset);
        }

        public ExpressionItem CreateD(byte[] content, int offset)
        {
            return new D(content, offset);
        }

        public ExpressionItem CreatePT(byte[] content, int offset)
        {
            return new PT(content, offset);
        }

        public ExpressionItem CreateF_I(byte[] content, int offset)
        {
            return new F_I(content, offset);
        }

        public ExpressionItem CreateMM(byte[] content, int offset)
        {
            return new MM(content, offset);
        }

        public ExpressionItem CreateIN(byte[] content, int offset)
        {
            return new IN(content, offset);
        }

        public ExpressionItem CreateFT(byte[] content, int offset)
        {
            return new FT(content, offset);
        }

        /// <summary>
        /// Builds the same UN_PT type that CreateUnit chooses when the byte at offset + 9 is 0x25,
        /// but here no byte is checked first.
        /// </summary>
        public ExpressionItem CreateHA(byte[] content, int offset)
        {
            return new UN_PT(content, offset);
        }

        public ExpressionItem CreateKM(byte[] content, int offset)
        {
            return new KM(content, offset);
        }

        public ExpressionItem CreateM(byte[] content, int offset)
        {
            return new M(content, offset);
        }

        public ExpressionItem CreateMI(byte[] content, int offset)
        {
            return new EtMI(content, offset);
        }

        public ExpressionItem CreateNM(byte[] content, int offset)
        {
            return new NM(content, offset);
        }

        public ExpressionItem CreateP(byte[] content, int offset)
        {
            return new P(content, offset);
        }

        public ExpressionItem CreateP_PT(byte[] content, int offset)
        {
            return new P_PT(content, offset);
        }

        public ExpressionItem CreateYD(byte[] content, int offset)
        {
            return new YD(content, offset);
        }

        public ExpressionItem CreateAD(byte[] content, int offset)
        {
            return new AD(content, offset);
        }

        public ExpressionItem CreateDEG(byte[] content, int offset)
        {
            return new DEG(content, offset);
        }

        public ExpressionItem CreateDA(byte[] content, int offset)
        {
            return new DA(content, offset);
        }

        public ExpressionItem CreateRAD(byte[] content, int offset)
        {
            return new RAD(content, offset);
        }

        public ExpressionItem CreateED(byte[] content, int offset)
        {
            return new ED(content, offset);
        }

        public ExpressionItem CreateEH(byte[] content, int offset)
        {
            return new EH(content, offset);
        }

        public ExpressionItem CreateEM(byte[] content, int offset)
        {
            return new EM(content, offset);
        }

        public ExpressionItem CreateES(byte[] content, int offset)
        {
            return new ES(content, offset);
        }

        public ExpressionItem CreateEW(byte[] content, int offset)
        {
            return new EW(content, offset);
        }

        public ExpressionItem CreatePER(byte[] content, int offset)
        {
            return new PER(content, offset);
        }
        /// <summary>
        /// Operator items carry no payload, so content and offset are accepted only to match the
        /// invoker signature and are not read.
        /// </summary>
        public ExpressionItem CreateAddOperator(byte[] content, int offset)
        {
            return new AddOperator();
        }

        public ExpressionItem CreateSubstractOperator(byte[] content, int offset)
        {
            return new SubstractOperator();
        }

        public ExpressionItem CreateMultiplyOperator(byte[] content, int offset)
        {
            return new MultiplyOperator();
        }

        public ExpressionItem CreateDivideOperator(byte[] content, int offset)
        {
            return new DivideOperator();
        }

        public ExpressionItem CreatePowerOperator(byte[] content, int offset)
        {
            return new PowerOperator();
        }

        public ExpressionItem CreateAmpersandOperator(byte[] content, int offset)
        {
            return new AmpersandOperator();
        }

        /// <summary>
        /// Like the operators, the bracket item is built without reading the buffer.
        /// </summary>
        public ExpressionItem CreateBracket(byte[] content, int offset)
        {
            return new EtPAREN_b();
        }

        public ExpressionItem CreateMinus(byte[] content, int offset)
        {
            return new Minus();
        }

        public ExpressionItem CreateLessOperator(byte[] content, int offset)
        {
            return new LessOperator();
        }

        public ExpressionItem CreateLessOrEqualOperator(byte[] content, int offset)
        {
            return new LessOrEqualOperator();
        }

        public ExpressionItem CreateMoreOperator(byte[] content, int offset)
        {
            return new MoreOperator();
        }

        public ExpressionItem CreateMoreOrEqualOperator(byte[] content, int offset)
        {
            return new MoreOrEqualOperator();
        }

        public ExpressionItem CreateEqualOperator(byte[] content, int offset)
        {
            return new EqualOperator();
        }

        public ExpressionItem CreateNotEqualOperator(byte[] content, int offset)
        {
            return new NotEqualOperator();
        }

        /// <summary>
        /// Delegates to the functions factory, which receives the same buffer and the offset of the
        /// code byte.
        /// </summary>
        public ExpressionItem CreateOptArgs(byte[] content, int offset)
        {
            return m_functionsFactory.CreateOptArgs(content, offset);
        }

        public ExpressionItem CreateFunc(byte[] content, int offset)
        {
            return m_functionsFactory.CreateFunc(content, offset);
        }

        /// <summary>
        /// Recognised only when the byte five positions after the code is 0xA0; otherwise null is
        /// returned so the caller can try another interpretation.
        /// </summary>
        public ExpressionItem CreateIfFirstPart(byte[] content, int offset)
        {
            if (content[offset + 5] == 0xA0)
            {
                return new ExpressionIfFirstPart();
            }
            return null;
        }

        public ExpressionItem CreateIfSecondPart(byte[] content, int offset)
        {
            return new ExpressionIfSecondPart();
        }

        public ExpressionItem CreateIfThirdPart(byte[] content, int offset)
        {
            return new ExpressionIfThirdPart();
        }

        /// <summary>
        /// Both bytes must match: content[offset + 6] must be 0xA1 and content[offset + 11] must be
        /// 0xA3. If either differs, null is returned, and a buffer shorter than offset + 12 throws
        /// on the index.
        /// </summary>
        public ExpressionItem CreateIfErrorFirstPart(byte[] content, int offset)
        {
            if (content[offset + 5 + 1] == 0xA1 && content[offset + 10 + 1] == 0xA3)
            {
                return new ExpressionIfErrorFirstPart();
            }
            return null;
        }

        public ExpressionItem CreateIfErrorSecondPart(byte[] content, int offset)
        {
            return new ExpressionIfErrorSecondPart();
        }

        /// <summary>
        /// Stateless item: nothing is read from the buffer.
        /// </summary>
        public ExpressionItem CreateAndCommaPartPart(byte[] content, int offset)
        {
            return new ExpressionAndCommaPart();
        }

        public ExpressionItem CreateAndLastPartPart(byte[] content, int offset)
        {
            return new ExpressionAndLastPart(content, offset);
        }

        /// <summary>
        /// The OR comma part reuses the AND comma part, so both calls return an
        /// ExpressionAndCommaPart; only the last parts differ between AND and OR.
        /// </summary>
        public ExpressionItem CreateOrCommaPartPart(byte[] content, int offset)
        {
            return CreateAndCommaPartPart(content, offset);
        }

        public ExpressionItem CreateOrLastPartPart(byte[] content, int offset)
        {
            return new ExpressionOrLastPart(content, offset);
        }

        /// <summary>
        /// The field number is read with DataSerializator.GetUIntLE starting one byte after the
        /// code. A Field is built only when the fields factory reports that number as known;
        /// otherwise the result is null.
        /// </summary>
        public ExpressionItem CreateField(byte[] content, int offset)
        {
            int v = DataSerializator.GetUIntLE(content, offset + 1);
            if (m_fieldsFactory.IsContainsField(v))
            {
                return new Field(m_fieldsFactory, v);
            }
            return null;
        }

        /// <summary>
        /// As in CreateField, the field number starts at offset + 1, and a second value starting at
        /// offset + 5 decides the item type. Zero gives a plain ShapeField, while any other value
        /// gives a ShapeFieldRef, which also receives the buffer and offset to read its own
        /// reference data.
        /// </summary>
        public ExpressionItem CreateShapeField(byte[] content, int offset)
        {
            int v = DataSerializator.GetUIntLE(content, offset + 1);
            if (m_fieldsFactory.IsContainsField(v))
            {
                int sheetReference = DataSerializator.GetUIntLE(content, offset + 5);
                if (sheetReference == 0)
                {
                    // The sheet value read above is not passed on here; it is used only to choose
                    // between the two item types.
                    return new ShapeField(m_fieldsFactory, v);
                }
                else
                {
                    return new ShapeFieldRef(content, offset, m_fieldsFactory, v);
                }
            }
            return null;
        }

        /// <summary>
        /// Validation and construction are left entirely to the complex-objects factory.
        /// </summary>
        public ExpressionItem CreateObjectFieldRef(byte[] content, int offset)
        {
            return m_ComplexObjectsFactory.CreateObjectFieldRef(content, offset);
        }

        /// <summary>
        /// The object type is the byte at offset + 9 and the sheet value starts at offset + 1, so
        /// the type check happens before the sheet value decides the item. For example, a known
        /// type with sheet value 0 gives ObjectFieldRefBB_22, a known type with sheet value 5 gives
        /// ObjectFieldRefBB_22_2 carrying 5, and an unknown type gives null whatever the sheet
        /// value is.
        /// </summary>
        public ExpressionItem CreateObjectFieldRef2(byte[] content, int offset)
        {
            int objecttype = content[offset + 9];
            int sheetReference = DataSerializator.GetUIntLE(content, offset + 1);
            if (m_ComplexObjectsFactory.IsContainsObject(objecttype))
            {
                if (sheetReference == 0)
                {
                    return new ObjectFieldRefBB_22(content, offset, m_ComplexObjectsFactory);
                }
                else
                {
                    return new ObjectFieldRefBB_22_2(content, offset, sheetReference, m_ComplexObjectsFactory);
                }
            }
            return null;
        }


        /// <summary>
        /// The byte at offset + 15 selects both the type and the factory. When it is 1, the real
        /// type is read from offset + 11 and checked against the simple-objects factory, so bytes
        /// 15 = 1 and 11 = 7 test type 7 there. Any other value is itself the type and is checked
        /// against the complex-objects factory, so byte 15 = 3 tests type 3.
        /// </summary>
        public ExpressionItem CreateObjectFieldRef3(byte[] content, int offset)
        {
            int objecttype = content[offset + 15];
            if (objecttype == 1)
            {
                objecttype = content[offset + 11];
                return CreateObjectFieldRef3Factory(content, offset, objecttype, m_SimpleObjectsFactory);
            }
            else
            {
                return CreateObjectFieldRef3Factory(content, offset, objecttype, m_ComplexObjectsFactory);
            }

        }

        /// <summary>
        /// A type of 0xFF is accepted even when the factory does not list it. After that, bytes
        /// offset + 1 and offset + 2 choose the item class, and if no branch matches the method
        /// falls through to null.
        /// </summary>
        public ExpressionItem CreateObjectFieldRef3Factory(byte[] content, int offset, int objecttype, ObjectsFactory objectsFactory)
        {
            if (objectsFactory.IsContainsObject(objecttype) || (objecttype == 0XFF))
            {

                // The exact pairs are tested before the single-bit tests, because 0x04 at offset +
                // 1 has neither bit 0 nor bit 1 set and would otherwise fall through to the offset
                // + 2 checks.
                if ((content[offset + 1] == 0x04) && (content[offset + 2] == 0x00))
                {
                    return new ObjectFieldRefBB_7A(content, offset, objectsFactory);
                }
                else if ((content[offset + 1] == 0x00) && (content[offset + 2] == 0x04))
                {
                    return new ObjectFieldRefBB_FC(content, offset, objectsFactory);
                }
                else if ((content[offset + 1] & 0x01) == 0x01)
                {
                    return new ObjectFieldRefBB_FC(content, offset, objectsFactory);
                }
                else if ((content[offset + 1] & 0x02) == 0x02)
                {
                    return new ObjectFieldRefBB(content, offset, objectsFactory);
                }
                else if (content[offset + 2] == 0x01)
                {
                    return new ObjectFieldRefBB_FC(content, offset, objectsFactory);
                }
                else if (content[offset + 2] == 0x02)
                {
                    return new ObjectFieldRefBB(content, offset, objectsFactory);
                }
            }

            // Reached either when the type is rejected or when none of the byte patterns match, so
            // callers cannot tell those two cases apart from the result.
            return null;
        }
    }
}
