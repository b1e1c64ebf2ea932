<%@ WebService Language="C#" CodeBehind="EditingComponentService.asmx.cs" Class="Talbenor.WML.EditingExtender.EditingComponentService" %>
