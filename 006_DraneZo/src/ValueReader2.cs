/*
 * Builds a T from a parsed value by walking its tokens. Each token is routed on the ChildCount of
 * the current element into a ScaledCodeBase<T> created by CreateBuilder. Numeric tokens go to
 * ApplyScale or ScaleByPower, fixed kinds set a code value, and any other kind hands the builder
 * to ReadOther and stops.
 */
using System;

///Provides facilities for converting a parsed value to a number.
///Type of return result.
internal abstract class ValueReader2<T> : SourceResolver<T> {
  ///Type cast implementation.
  protected abstract T ReadOther(ScaledCodeBase<T> value);

  ///Do the conversion.
  ///document session
  ///parser holding the value
  ///converted value
  public override T Resolve(DocumentSession2 session, GrammarParser2 parser) {
    WrapperNode2 node = parser.GetStatusRecord();
    var result = (ScaledCodeBase<T>)(object)CreateBuilder(session);

    // With no status record, a nonzero result from the parser's check throws. Otherwise the
    // builder's initial value is returned.
    if (node == null) {
      if (parser.__n12f4596d88eabd044fc68750().__naeccd41de2c455a41ee2d52d() != 0) {
        ThrowHelper.ThrowError12();
      }

      return result.GetValue();
    }

    NodeResolver resolver = NodeResolver.Create(node);

    // A do-while, so the first token is handled before the resolver is asked to move on.
    do {
      switch (resolver.__n53a3df958be80e7decce572c().ChildCount()) {
        case 17: {
          // Parsed with Resources2.Culture, so the decimal format does not depend on the current
          // thread culture.
          result.ApplyScale(System.Single.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), (System.IFormatProvider)Resources2.Culture));
          break;
        }
        case 24: {
          result.ApplyScale(System.Int64.Parse(resolver.__n53a3df958be80e7decce572c().TextValue(), (System.IFormatProvider)Resources2.Culture));
          break;
        }
        case 15: {
          // The first character is dropped before parsing, so text of the form "x12" scales by the
          // power 12.
          result.ScaleByPower(System.Int64.Parse(resolver.__n53a3df958be80e7decce572c().TextValue().Substring(1), (System.IFormatProvider)Resources2.Culture));
          break;
        }
        case 13: {
          result.SetCodeValue(3);
          break;
        }
        case 14: {
          result.SetCodeValue(4);
          break;
        }
        case 42: {
          result.SetCodeValue(5);
          break;
        }
        case 23: {
          result.SetCodeValue(8);
          break;
        }
        case 5: {
          result.SetCodeValue(6);
          break;
        }
        case 33: {
          result.SetCodeValue(7);
          break;
        }
        case 41: {
          result.SetCodeValue(9);
          break;
        }
        case 38: {
          result.SetCodeValue(10);
          break;
        }
        case 39: {
          result.SetCodeValue(2);
          break;
        }
        // Returns at once, so any tokens after an unrecognized kind are not read.
        default: {
          return ReadOther(result);
        }
      }
    }
    while (resolver.__n9a7ea0a680829a5faff69b27());

    return result.GetValue();
  }
 }
