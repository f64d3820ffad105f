using System;using System.Collections;public enum SoundPocketType {Additive,Subtractive}
