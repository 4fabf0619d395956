namespace Brasanor.Zalvinia.Attributes
{
    using System;
    using System.Reflection;

    public static class EnumExtention
    {
        public static string ToStringEnum(this Enum eEnum)
        {
            Type eType = eEnum.GetType();

            if(eType == null)
            {
                return null;
            }

            string name = Enum.GetName(eType, eEnum);

            if(name == null)
            {
                return null;
            }

            FieldInfo Field = eType.GetField(name);
            // ToString() 재정의 필드에 EnumLabelAttribute 특성이 부여 여부
            // 확인
            object[] AttrArray = Field.GetCustomAttributes(typeof(EnumLabelAttribute), false);

            if(AttrArray.Length == 0)
            {
                return null;
            }

            EnumLabelAttribute Att = AttrArray[0] as EnumLabelAttribute;

            if(Att == null)
            {
                return null;
            }

            return Att.Label;
        }

        public static string ToResKeyEnum(this Enum eEnum)
        {
            System.Type eType = eEnum.GetType();

            if (eType == null)
            {
                return null;
            }

            string name = Enum.GetName(eType, eEnum);

            if (name == null)
            {
                return null;
            }

            FieldInfo Field = eType.GetField(name);
            object[] AttrArray = Field.GetCustomAttributes(typeof(EnumResKeyAttribute), false);

            if (AttrArray.Length == 0)
            {
                return null;
            }

            EnumResKeyAttribute Att = AttrArray[0] as EnumResKeyAttribute;

            if (Att == null)
            {
                return null;
            }

            return Att.ResKey;
        }
    }
}
