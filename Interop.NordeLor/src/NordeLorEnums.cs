/*
 * Defines the enums passed across the COM boundary for connectors, frames and graphs. No member
 * sets an explicit value, so each takes its position counting from zero. Reordering members
 * therefore changes the number the COM object receives.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable CS0108, CS0162, CS0219, CS1591

namespace NordeLor
{
    [Guid("775EF26C-E05A-4DDB-A072-C155A9AED32C")]
    public enum ConnectorPath
    {
        _sbd_cp_VerticalHorizontal,
        _sbd_cp_HorizontalVertical
    }

    /// <summary>
    /// Top is 0, Left 1, Bottom 2 and Right 3; these are the values FromLocation and ToLocation
    /// carry.
    /// </summary>
    [Guid("8A9B0075-EA5C-4FD5-94EB-4300A8E7B155")]
    public enum ConnectorLocation
    {
        _sbd_cl_Top,
        _sbd_cl_Left,
        _sbd_cl_Bottom,
        _sbd_cl_Right
    }

    [Guid("DB9B9609-1A6C-4E7C-BDD2-6D2A055F7278")]
    public enum ConnectorStyle
    {
        _sbd_cs_SolidLine,
        _sbd_cs_SolidArrow
    }

    [Guid("7949B7B9-3DCB-411C-BBAC-35016928C7E8")]
    public enum FrameType
    {
        _sbd_ft_void,
        _sbd_ft_above,
        _sbd_ft_below,
        _sbd_ft_hsides,
        _sbd_ft_lhs,
        _sbd_ft_rhs,
        _sbd_ft_vsides,
        _sbd_ft_box,
        _sbd_ft_border
    }

    [Guid("801CDC25-4675-4A25-BDD6-AFFDF712A923")]
    public enum GraphStyle
    {
        _sbd_gs_Bar,
        _sbd_gs_Pie,
        _sbd_gs_Line,
        _sbd_gs_StackingBar
    }
}
