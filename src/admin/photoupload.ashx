<%@ WebHandler Language="C#" CodeBehind="photoupload.ashx.cs" Class="Cosmetics.admin.photoupload" %>
