/*
 * Abstract SystemException subtype whose subclasses expose an object payload through GetPayload.
 */
using System;
internal abstract class ValueMismatchException:System.SystemException{public abstract object GetPayload();}
