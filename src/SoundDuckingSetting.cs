using System;using System.Collections;public enum SoundDuckingSetting {DoNotDuck,OnlyDuckSFX,OnlyDuckMusic,DuckAll}
