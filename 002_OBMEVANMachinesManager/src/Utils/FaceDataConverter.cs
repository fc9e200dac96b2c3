using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using StdUDiskModel = OBMEVAN.Data.Model.StdUDiskModel;

namespace OBMEVAN.Utils
{
    public static class FaceDataConverter
    {
        /// <summary>
        /// A database face record as U-disk face records: its template in pieces of the record's
        /// face field, FaceID counting up from the record's FaceId. The PIN is UserId, or Pin when
        /// UserId is 0.
        /// </summary>
        public static List<StdUDiskModel.FaceTemp> DBFace2StdUFace(FaceTemp face)
        {
            List<StdUDiskModel.FaceTemp> list = new List<StdUDiskModel.FaceTemp>();
            ushort pin = face.UserId != 0 ? (ushort)face.UserId : ushort.Parse(face.Pin);
            for (int offset = 0; offset < face.Template.Length; offset += StdUDiskModel.FaceTemp.FaceSize)
            {
                byte[] piece = new byte[Math.Min(StdUDiskModel.FaceTemp.FaceSize, face.Template.Length - offset)];
                Array.Copy(face.Template, offset, piece, 0, piece.Length);
                StdUDiskModel.FaceTemp item = new StdUDiskModel.FaceTemp();
                item.PIN = pin;
                item.FaceID = (byte)(face.FaceId + list.Count);
                item.Valid = (byte)face.Valid;
                item.Reserve = (ushort)face.Reserve;
                item.ActiveTime = (uint)face.ActiveTime;
                item.VfCount = (uint)face.VFCOUNT;
                item.Face = piece;
                list.Add(item);
            }
            return list;
        }
    }
}
