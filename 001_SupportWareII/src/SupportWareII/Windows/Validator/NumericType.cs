/*
 * Numeric kinds a validator can check, numbered from 1: int, nullable int, double and unsigned
 * int.
 */
#region using

using System;
using System.Windows;
using System.Windows.Controls;
using SupportWareII.SysCond.Exceptions;


#endregion

namespace SupportWareII.Windows.Validator
{
    /// <summary>
    /// 数値タイプの定義
    /// </summary>
    public enum NumericType
    {
        Int = 1,
        NullableInt,
        Double,
        UInt,
    }
}
