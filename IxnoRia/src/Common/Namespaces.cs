// 다른 버전의 화면들이 using 으로 가져오는 네임스페이스 (이 버전에서는 그 안의 형식을 쓰지 않음)
//  - IxnoRia.DataBase : Packing/PackingRecordForm_DirectShow.cs
//  - IxnoRia.DirectShowNetLib : Setting/GeneralSettingForm.cs
//  - System.Data.SQLite : Unpacking/UnpackingRecordForm_MediaFoundation.cs (로컬 DB는 RayMySQL.SQLite 사용)
namespace IxnoRia.DataBase { }
namespace IxnoRia.DirectShowNetLib { }
namespace System.Data.SQLite { }
