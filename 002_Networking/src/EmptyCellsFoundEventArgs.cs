/*
 * Marker event arguments for empty cells found; they carry no data.
 */
using System;

public class EmptyCellsFoundEventArgs : EventArgs
{
}
